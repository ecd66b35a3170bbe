/*
 * Tracks the puzzle in which four butterflies go into a lamp. When the room becomes active it
 * shows every tutorial star once and hooks the lamp item's pickup. The butterflies call Tutorial
 * after each drop or return, and Tutorial picks the hint from how many butterflies are placed.
 * CheckButterfly opens the door once all four are placed and the top lamp item is used, then saves
 * progress.
 */
using UnityEngine;

public class Door015ButterflyController : MonoBehaviour {

	public Door015Butterfly[] butterFly;
	public GameObject topLamp;
	public GameObject switchLevelRegion;
	public GameObject glow;
	public GameObject lampItem;

	public RoomController controller;
	GameManager gameManager;

	public TutorialStar starCup;
	public TutorialStar starLamp;

	bool isActive;
	/// <summary>
	/// isActive makes this run only on the first frame the room is active, so stars are shown and
	/// the pickup handler is added just once.
	/// </summary>
	void Update(){
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive){
			isActive = true;
			starCup.Show ();
			starLamp.Show ();
			for(int i = 0; i < butterFly.Length; i++){
				butterFly [i].star.Show ();
			}
			lampItem.GetComponent<PickedItem> ().OnPickup += delegate {
				starCup.Complete();
			};
		}
	}

	void Start(){
		gameManager = GameManager.Instance;
	}

	/// <summary>
	/// Needs the four butterflies at indices 0 to 3 in the lamp, the door closed, and the active
	/// inventory item named "TopLamp"; the item is then taken out of its cell and the door opens.
	/// </summary>
	public void CheckButterfly(){
		if (butterFly [0].inLamp &&
            butterFly [1].inLamp &&
            butterFly [2].inLamp &&
            butterFly [3].inLamp &&
			gameManager.GetDoorState() == DoorStates.CLOSED) {
			PickedItem activeItem = gameManager.GetInventoryController ().GetActiveItem ();
			if (activeItem != null && activeItem.name.Equals("TopLamp")) {
				starLamp.Complete ();
				gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
                AudioSource.PlayClipAtPoint (gameManager.sndTick, Camera.main.transform.position);
                topLamp.SetActive (true);
				OpenThisDoor ();
			}
		}
	}

	/// <summary>
	/// Each nested test overwrites the state set by the previous one, so the final value reflects
	/// how many butterflies are placed counting from index 0. With butterflies 0 and 1 placed and 2
	/// not, the state ends at 3.
	/// </summary>
	public void Tutorial(){
		if (butterFly [0].inLamp) {
            controller.tutorialAnimator.SetInteger("State", 2);
            if (butterFly [1].inLamp) {
				controller.tutorialAnimator.SetInteger ("State", 3);
				if (butterFly [2].inLamp) {
					controller.tutorialAnimator.SetInteger ("State", 4);
					if (butterFly [3].inLamp) {
                        // With all four placed, the hint depends on the lamp item's currentState,
                        // and the lamp item's own select, deselect and pickup states are
                        // rewritten.
                        if(lampItem.GetComponent<PickedItem>().currentState == 0) {
                            controller.tutorialAnimator.SetInteger("State", 6);
                        } else if (lampItem.GetComponent<PickedItem>().currentState == 1 ||
                                   lampItem.GetComponent<PickedItem>().currentState == 2) {
                            controller.tutorialAnimator.SetInteger("State", 7);
                        }
                        lampItem.GetComponent<PickedItem> ().stateOnPickup = 7;
                        lampItem.GetComponent<PickedItem> ().stateOnDeselect = 7;
                        lampItem.GetComponent<PickedItem> ().stateOnSelect = 5;
                    }
				}
			}
		} else {
			controller.tutorialAnimator.SetInteger ("State", 1);
		}
	}

	void OpenThisDoor(){

        controller.tutorialAnimator.SetInteger("State", 0);
        switchLevelRegion.transform.localPosition = new Vector3(0, 0, -2);
		controller.OpenDoor ();
		// Raises the saved furthest room to 16 but never lowers a higher value already stored.
		if(PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 16){
			PlayerPrefs.SetInt ("LastOpenedRoomID", 16);
		}
		PlayerPrefs.SetInt ("Room016State", 1);
		PlayerPrefs.Save ();
		// Disabling the component stops Update, so the room-entry setup cannot run again.
		this.enabled = false;

    }
}
