using System;
using UnityEngine;
using Xunit;

// The engine's host is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a scene would: the GameManager with its inventory, the rooms in play order and
/// their objects, and plays frames through the engine stand-in's host.
/// </summary>
public abstract class World : IDisposable
{
	protected readonly GameManager gm;
	protected readonly InventoryController inventory;
	protected RoomController room;

	protected World(params int[] roomIds)
	{
		Host.Clear();
		gm = Add<GameManager>("GameManager");
		gm.gameObject.tag = "GameManager";
		inventory = Add<InventoryController>("Inventory");
		inventory.cells = new InventoryCell[6];
		for (int i = 0; i < inventory.cells.Length; i++) {
			inventory.cells[i] = Add<InventoryCell>("Cell" + i, inventory.gameObject);
			inventory.cells[i].id = i + 1;
		}
		gm.inventoryController = inventory;
		gm.rooms = new RoomController[roomIds.Length];
		for (int i = 0; i < roomIds.Length; i++) {
			gm.rooms[i] = Add<RoomController>("Room" + roomIds[i]);
			gm.rooms[i].roomID = roomIds[i];
			gm.rooms[i].tutorialAnimator = Add<Animator>("Hint", gm.rooms[i].gameObject);
		}
		room = roomIds.Length > 0 ? gm.rooms[0] : null;
	}

	public void Dispose() { Host.Clear(); }

	// A new object holding one component, as a child of the given object (or of the room).
	protected T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		GameObject o = new GameObject(name);
		if (parent != null || room != null) o.transform.parent = (parent ?? room.gameObject).transform;
		return o.GetComponent<T>() ?? o.AddComponent<T>();
	}

	protected T Add<T>(GameObject o) where T : Component, new() { return o.AddComponent<T>(); }

	// An object with a sprite whose collection holds the given names (id = index).
	protected tk2dSprite Sprite(string name, GameObject parent = null, params string[] collection)
	{
		tk2dSprite s = Add<tk2dSprite>(name, parent);
		s.collection = collection;
		return s;
	}

	protected PickedItem Item(string name)
	{
		return Add<PickedItem>(name);
	}

	// Picks the item up and selects it in the inventory, as the player would.
	protected PickedItem Hold(PickedItem item)
	{
		Frames();
		item.Click();
		item.currentCell.Click();
		return item;
	}

	protected PickedItem Hold(string name) { return Hold(Item(name)); }

	// A finger drag through tk2d: down on the item, moved to the point over a few frames, up.
	protected static void Drag(tk2dUIItem item, Vector2 to)
	{
		item.Press(item.transform.position);
		Frames();
		item.Move(to);
		Frames(0.1f);
		item.Release();
		Frames();
	}

	protected static void Frames(float seconds = 0f) { Host.Step(); Host.Run(seconds); }

	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	// The room's door is open and the progress to the next room is saved.
	protected void AssertOpened(int id)
	{
		RoomController r = Array.Find(gm.rooms, c => c.roomID == id);
		Assert.True(r.IsCompleteLevel());
		Assert.Equal(2, gm.GetDoorState());
		Assert.Equal(id + 1, Pref("LastOpenedRoomID"));
		Assert.Equal(1, Pref(string.Format("Room{0:D3}State", id + 1)));
	}
}
