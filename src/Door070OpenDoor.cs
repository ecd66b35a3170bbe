/*
 * Opens room 70's door when it is clicked with Key active while the door is closed, consuming the
 * key. It then raises LastOpenedRoomID to 71 (never lowering it), sets Room071State to 1, saves
 * the prefs and disables itself.
 */
using UnityEngine;

public class Door070OpenDoor : MonoBehaviour {
	private GameManager gameManager;
	public RoomController controller;

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickDoor() {
		if(gameManager.GetDoorState() == DoorStates.CLOSED) {
			PickedItem item = gameManager.GetInventoryController().GetActiveItem();
			if(item != null && item.name.Equals("Key")) {
				gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
				OpenThisDoor();
			}
		}
	}

	private void OpenThisDoor() {
		controller.OpenDoor();

		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 71)
			PlayerPrefs.SetInt("LastOpenedRoomID", 71);
		
		PlayerPrefs.SetInt("Room071State", 1);
		PlayerPrefs.Save();
		this.enabled = false;
	}
}
