/*
 * Opens room 71's door when it is clicked with Key active while the door is closed. It consumes
 * the key, opens the door, raises LastOpenedRoomID to at least 72, sets Room072State to 1, saves
 * the prefs, disables itself and completes the lock star.
 */
using UnityEngine;

public class Door071OpenDoor : MonoBehaviour {
	private GameManager gameManager;
	public RoomController controller;
	public TutorialStar starLock;
	
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void ClickDoor() {
		if(gameManager.GetDoorState() == DoorStates.CLOSED) {
			PickedItem item = gameManager.GetInventoryController().GetActiveItem();
			if(item != null && item.name.Equals("Key")) {
				gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
				OpenThisDoor();
				starLock.Complete();
			}
		}
	}
	
	private void OpenThisDoor() {
		controller.OpenDoor();
		
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 72)
			PlayerPrefs.SetInt("LastOpenedRoomID", 72);
		
		PlayerPrefs.SetInt("Room072State", 1);
		PlayerPrefs.Save();
		this.enabled = false;
	}
}
