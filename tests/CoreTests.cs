/*
 * Plays rooms 33 and 34 through the World base to check the inventory. One test picks a key and a
 * stone, shows the wrong item leaving the door shut and the key opening it, then clears the rest.
 * The other checks that an item's pickup, select and deselect states reach the room's tutorial
 * animator.
 */
using UnityEngine;
using Xunit;

public class CoreTests : World
{
	public CoreTests() : base(33, 34) { }

	Door033OpenDoor Door()
	{
		Door033OpenDoor door = Add<Door033OpenDoor>("Door");
		door.controller = room;
		return door;
	}

	[Fact]
	public void InventoryPicksSelectsUsesAndCleansUp()
	{
		Door033OpenDoor door = Door();
		PickedItem key = Item("Key"), stone = Item("Stone");
		Frames();
		key.Click();
		stone.Click();
		Assert.Equal(1, key.currentState);
		Assert.Same(stone, inventory.cells[1].currentItem);
		stone.currentCell.Click();
		door.ClickDoor();
		Assert.Equal(0, gm.GetDoorState());
		// Selecting the key takes the selection from the stone, whose state goes back to 1.
		key.currentCell.Click();
		Assert.Same(key, inventory.GetActiveItem());
		Assert.Equal(1, stone.currentState);
		key.currentCell.Click();
		Assert.Null(inventory.GetActiveItem());
		key.currentCell.Click();
		door.ClickDoor();
		// Uses the Object == overload, under which a destroyed object equals null.
		Assert.True(key == null);
		AssertOpened(33);
		inventory.CleanUp();
		Assert.True(stone == null);
		Assert.Null(inventory.cells[1].currentItem);
	}

	[Fact]
	public void ItemPutsItsHintStatesOnTheRoom()
	{
		PickedItem item = Item("Torch");
		item.stateOnPickup = 3;
		item.stateOnSelect = 4;
		item.stateOnDeselect = 5;
		Frames();
		item.Click();
		Assert.Equal(3, room.tutorialAnimator.GetInteger("State"));
		item.currentCell.Click();
		Assert.Equal(4, room.tutorialAnimator.GetInteger("State"));
		item.currentCell.Click();
		Assert.Equal(5, room.tutorialAnimator.GetInteger("State"));
	}
}
