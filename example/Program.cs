// The start: does the host's part that the engine does in a game. It builds the objects a scene
// would, lets the engine stand-in wake them, plays room 33 as a player would, then takes the arrow.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Creates an object with the given name under parent, or at the root when parent is null, and
	/// returns the single T added to it.
	/// </summary>
	static T Make<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		return o.AddComponent<T>();
	}

	public static void Main()
	{
		GameManager gm = Make<GameManager>("GameManager");
		// Lock controllers such as Door025LockController find the manager by this tag in Start.
		gm.gameObject.tag = "GameManager";
		gm.inventoryController = Make<InventoryController>("Inventory");
		gm.inventoryController.cells = new[] { Make<InventoryCell>("Cell1"), Make<InventoryCell>("Cell2") };
		gm.rooms = new[] { Make<RoomController>("Room33"), Make<RoomController>("Room34") };
		// The rooms get ids 33 and 34 in play order. Since activeRoomIndex is left at 0, room 33
		// is the active one.
		for (int i = 0; i < gm.rooms.Length; i++) {
			gm.rooms[i].roomID = 33 + i;
			gm.rooms[i].tutorialAnimator = Make<Animator>("Hint", gm.rooms[i].transform);
		}
		// Room 34 stays hidden until GameManager.GoToNextRoom shows it.
		gm.rooms[1].gameObject.SetActive(false);
		RoomController room = gm.rooms[0];
		Door033OpenDoor door = Make<Door033OpenDoor>("Door", room.transform);
		door.controller = room;
		PickedItem key = Make<PickedItem>("Key", room.transform);
		SwitchLevelController arrow = Make<SwitchLevelController>("Arrow", room.transform);
		arrow.uiItem = arrow.gameObject.AddComponent<tk2dUIItem>();
		arrow.arrow = arrow.gameObject;
		arrow.roomController = room;
		// The clicks below read GameManager.Instance, which is set in the manager's Awake, so this
		// wake step must come first.
		Host.Step();

		Console.WriteLine("Room " + gm.GetActiveRoomId() + ", door state " + gm.GetDoorState());
		// The key goes into Cell1, the first free cell, with state 1.
		key.Click();
		Console.WriteLine("Picked up \"" + key.name + "\" into inventory cell " + key.GetCurrentCelId(key.currentCell));
		// Tapping the key's cell with nothing selected selects the key (state 2), so GetActiveItem
		// returns it.
		key.currentCell.Click();
		Console.WriteLine("Selected: " + gm.GetInventoryController().GetActiveItem().name);
		door.ClickDoor();
		Console.WriteLine("Tapped the door: door state " + gm.GetDoorState() + ", level complete " + room.IsCompleteLevel());
		arrow.uiItem.Click();
		Host.Step();
		Console.WriteLine("Took the arrow: active room " + gm.GetActiveRoomId() + ", room 33 shown " + room.gameObject.activeSelf);
		Console.WriteLine("LastOpenedRoomID = " + PlayerPrefs.GetInt("LastOpenedRoomID") + ", Room034State = " + PlayerPrefs.GetInt("Room034State"));
	}
}
