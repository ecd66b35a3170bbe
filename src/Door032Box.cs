/*
 * Opens a box when it is clicked with BoxKey while door state is 0. It consumes the key and fades
 * the box top in, then fades in a mosaic part and makes it clickable. Update shows the star and
 * hooks the key's pickup on the first frame the room is active.
 */
using UnityEngine;

public class Door032Box : MonoBehaviour {

	public GameObject boxTop;
	public GameObject part;
	private GameManager gameManager;
	public RoomController controller;
	public Door032Tutorial tutorialController;
	public TutorialStar starBoxKey;
	public PickedItem keyForBox;
	private bool isActive;

	void Update() {
		if(this.gameManager.GetActiveRoomId() == controller.roomID && !isActive) {
			isActive = true;
			starBoxKey.Show ();
			// Subscribed only once because of the isActive latch.
			keyForBox.OnPickup += () => {
				starBoxKey.Complete();
			};
		}
	}

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void OpenBox() {
		if(this.gameManager.GetDoorState () == 0) {
			PickedItem activeItem = this.gameManager.GetInventoryController ().GetActiveItem ();

			if(activeItem != null) {
				if(activeItem.name.Equals ("BoxKey")) {
					// Consuming the key and disabling this collider right away prevents a second
					// open during the fade.
					this.gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
					this.controller.tutorialAnimator.SetInteger ("State", 0);
					AudioSource.PlayClipAtPoint(this.gameManager.sndClick2, Camera.main.transform.position);
					LeanTween.alpha (boxTop, 1f, 0.5f);
					GetComponent<Collider> ().enabled = false;
					// The part's collider is enabled only after its 0.5-second fade-in, so it
					// cannot be clicked while still invisible.
					LeanTween.alpha (part, 1f, 0.5f).setOnComplete (() => {
						part.GetComponent<Collider>().enabled = true;
						tutorialController.Tutorial();
					});
					this.enabled = false;
				}
			}
		}
	}
}
