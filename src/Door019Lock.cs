/*
 * Handles the bridge lock. Using an item named "LeverItem" on it while the door is closed consumes
 * the item, fades the lever in, and then sets the next hint. OpenBridge, started from the lever,
 * cross-fades the bridge to its open sprite. Once that fade ends it opens the door and saves
 * progress.
 */
using UnityEngine;

public class Door019Lock : MonoBehaviour {

	GameManager gameManager;
	public RoomController controller;
	public GameObject lever;
	public GameObject bridgeClosed;
	public GameObject bridgeOpen;
	public GameObject switchLevelRegion;

	public TutorialStar starLever;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void AddedLever(){
		if(gameManager.GetDoorState() == DoorStates.CLOSED){
			PickedItem activeItem = gameManager.GetInventoryController ().GetActiveItem ();
			if (activeItem != null && activeItem.name.Equals("LeverItem")) {
                controller.tutorialAnimator.SetInteger("State", 0);
                gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
				AudioSource.PlayClipAtPoint (gameManager.sndTick, Camera.main.transform.position);
				// The lock's collider goes off so the lever cannot be added twice.
				GetComponent<Collider> ().enabled = false;
				lever.SetActive (true);
				LeanTween.alpha (lever, 1, 0.5f).setOnComplete (delegate {
                    controller.tutorialAnimator.SetInteger("State", 8);
                });
			}
		}
	}

	public void OpenBridge(){
		starLever.Complete ();
		controller.tutorialAnimator.SetInteger ("State", 0);
		// Turning off the lever's collider keeps the bridge from being opened twice.
		lever.GetComponent<Collider> ().enabled = false;
		AudioSource.PlayClipAtPoint (gameManager.sndBridge, Camera.main.transform.position);
		LeanTween.alpha (bridgeClosed, 0, 1.3f);
		// The open bridge fades in over 1.2 s while the closed one fades out over 1.3 s, and the
		// door opens when the shorter fade finishes.
		LeanTween.alpha (bridgeOpen, 1, 1.2f).setOnComplete (delegate {
			OpenThisDoor();
		});
		this.enabled = false;
	}

	void OpenThisDoor(){
		switchLevelRegion.transform.localPosition = new Vector3 (0.15f, 0.65f, 0);
        controller.OpenDoor ();
		// Raises the saved furthest room to 20 without lowering a higher stored value.
		if(PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 20){
			PlayerPrefs.SetInt ("LastOpenedRoomID", 20);
		}
		PlayerPrefs.SetInt ("Room020State", 1);
		PlayerPrefs.Save ();
	}
}
