/*
 * Opens this room's lock when it is clicked while door state is 0 and the active inventory item is
 * named "Key". On a match it resets the tutorial state, consumes the key and disables the
 * collider. It then opens the door and records progress toward room 31.
 */
using UnityEngine;

public class Door030Door : MonoBehaviour {

	private GameManager gameManager;
	public RoomController controller;

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void OpenLock() {
		if(this.gameManager.GetDoorState () == 0) {
			PickedItem activeItem = this.gameManager.GetInventoryController ().GetActiveItem ();

			if(activeItem != null) {
				if(activeItem.name.Equals ("Key")) {
					this.controller.tutorialAnimator.SetInteger ("State", 0);

					// The key is removed from its inventory cell before the door opens, so it can
					// be used once only.
					this.gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
					GetComponent<Collider > ().enabled = false;
					OpenThisDoor ();
					this.enabled = false;
				}
			}
		}
	}

	void OpenThisDoor() {
		this.controller.OpenDoor ();

		// Progress is only raised, never lowered, and Save writes both keys to PlayerPrefs right
		// away.
		if(PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 31) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 31);
		}

		PlayerPrefs.SetInt ("Room031State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;
	}
}
