/*
 * The room's exit door. With Key active and door state 0, it consumes the key, resets the tutorial
 * and opens the door, recording progress toward room 33. Update shows the key and lock stars and
 * ties them to the key's pickup and use events, once per room entry.
 */
using UnityEngine;

public class Door032OpenDoor : MonoBehaviour {

	private GameManager gameManager;
	public RoomController controller;
	public TutorialStar starKey;
	public TutorialStar starLock;
	public PickedItem key;
	private bool isActive;

	void Update() {
		if(this.gameManager.GetActiveRoomId() == controller.roomID && !isActive) {
			isActive = true;
			starKey.Show ();
			// The pickup completes the key star, and OnUse later completes the lock star.
			key.OnPickup += () => {
				starKey.Complete();
			};
			starLock.Show ();
			key.OnUse += () => {
				starLock.Complete();
			};
		}
	}

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void ClickDoor() {
		// A click without the Key item active does nothing.
		if(this.gameManager.GetDoorState () == 0) {
			PickedItem activeItem = this.gameManager.GetInventoryController ().GetActiveItem ();

			if(activeItem != null) {
				if(activeItem.name.Equals ("Key")) {
					this.gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
					this.controller.tutorialAnimator.SetInteger ("State", 0);
					OpenThisDoor ();
				}
			}
		}
	}

	void OpenThisDoor() {
		this.controller.OpenDoor ();

		// Progress is only raised, never lowered, then saved with the room 33 state flag.
		if(PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 33) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 33);
		}

		PlayerPrefs.SetInt ("Room033State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;
	}
}
