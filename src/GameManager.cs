using UnityEngine;

/// <summary>
/// Sits on the object tagged "GameManager". Knows the rooms in play order (set by the scene), which
/// of them is active, the inventory, and the sounds the rooms play.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance { get; private set; }

	// Rooms in play order; activeRoomIndex points at the one being played.
	public RoomController[] rooms;
	public int activeRoomIndex;
	public InventoryController inventoryController;

	public AudioClip sndBeep;
	public AudioClip sndBeep2;
	public AudioClip sndBlow;
	public AudioClip sndBridge;
	public AudioClip sndCleaning;
	public AudioClip sndClick;
	public AudioClip sndClick2;
	public AudioClip sndCottonRip;
	public AudioClip sndCrow;
	public AudioClip sndCrystal;
	public AudioClip sndDz;
	public AudioClip sndElectricity;
	public AudioClip sndFootStep;
	public AudioClip sndGlass;
	public AudioClip sndGun;
	public AudioClip sndHey;
	public AudioClip sndHit;
	public AudioClip sndMagic;
	public AudioClip sndPaint;
	public AudioClip sndPushToInventory;
	public AudioClip sndRustle;
	public AudioClip sndShowStake;
	public AudioClip sndSpell;
	public AudioClip sndSteam;
	public AudioClip sndTap;
	public AudioClip sndTick;
	public AudioClip sndTouch;
	public AudioClip sndWater;
	public AudioClip fireIgnite;

	// 0 is play; nothing in the game changes it yet.
	int gameState = 0;

	void Awake () {
		// The latest GameManager to wake is the one in play.
		Instance = this;
	}

	RoomController ActiveRoom () {
		if (rooms == null || activeRoomIndex < 0 || activeRoomIndex >= rooms.Length) {
			return null;
		}
		return rooms [activeRoomIndex];
	}

	public int GetActiveRoomId () {
		RoomController room = ActiveRoom ();
		return room != null ? room.roomID : 0;
	}

	public GameObject GetActiveRoom () {
		RoomController room = ActiveRoom ();
		return room != null ? room.gameObject : null;
	}

	public int GetDoorState () {
		RoomController room = ActiveRoom ();
		if (room != null && room.IsCompleteLevel ()) {
			return DoorStates.OPEN;
		}
		return DoorStates.CLOSED;
	}

	public int GetGameState () {
		return gameState;
	}

	public InventoryController GetInventoryController () {
		return inventoryController;
	}

	/// <summary>
	/// Makes the next room in the list the active one and shows it. The last room stays active.
	/// Hiding the room that was left is the caller's part (RoomController.HideObjects).
	/// </summary>
	public void GoToNextRoom () {
		if (rooms == null || activeRoomIndex + 1 >= rooms.Length) {
			return;
		}
		activeRoomIndex++;
		rooms [activeRoomIndex].gameObject.SetActive (true);
	}
}
