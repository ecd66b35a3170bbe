/*
 * Tracks the five amulet parts. On the first active frame it hooks the stone's pickup and shows
 * every star. CheckParts runs after each part is placed. It sets the tutorial hint from how many
 * parts are active counting from index 0. When all five are active, it fades in the shine and then
 * opens the door and saves progress.
 */
using UnityEngine;

public class Door017PartsController : MonoBehaviour {

	public GameObject[] parts;
	public RoomController controller;
	public GameObject shiny;
	public GameObject switchLevelRegion;

	public TutorialStar starStone;
	public PickedItem stone;

	public Door017Part[] items;
	bool isActive;
	void Update(){
		if(GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive){
			stone.OnPickup += delegate {
				starStone.Complete();
			};
			isActive = true;
			for(int i = 0; i < items.Length; i++){
				items [i].GetComponent<Door017Part> ().star.Show ();
			}
			starStone.Show ();
		}
	}

	/// <summary>
	/// Parts must be filled from index 0 for the later checks to be reached. With parts 0 to 2
	/// active and part 3 not, the state ends at 6; with none active, it is 2.
	/// </summary>
	public void CheckParts () {
		if (parts [0].activeSelf) {
			controller.tutorialAnimator.SetInteger ("State", 4);
			if (parts [1].activeSelf) {
				controller.tutorialAnimator.SetInteger ("State", 5);
				if (parts [2].activeSelf) {
					controller.tutorialAnimator.SetInteger ("State", 6);
					if (parts [3].activeSelf) {
						controller.tutorialAnimator.SetInteger ("State", 7);
						if (parts [4].activeSelf) {
							controller.tutorialAnimator.SetInteger ("State", 0);
							// The door opens only after the one-second fade-in of the shine
							// completes.
							LeanTween.alpha (shiny, 1, 1).setOnComplete (delegate {
								OpenThisDoor ();
							});
						}
					}
				}
			}
		} else {
            controller.tutorialAnimator.SetInteger("State", 2);
        }
	}

	void OpenThisDoor(){
        switchLevelRegion.transform.localPosition = new Vector3(0, 0,  -3);
        controller.OpenDoor ();
		// Raises the saved furthest room to 18 and never lowers it.
		if(PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 18){
			PlayerPrefs.SetInt ("LastOpenedRoomID", 18);
		}
		PlayerPrefs.SetInt ("Room018State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;
	}
}
