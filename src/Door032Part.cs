/*
 * A mosaic piece that flies to its slot when clicked while door state is 0. When the flight ends
 * it marks itself in place and asks Door032PartsController to check the whole set.
 */
using UnityEngine;

public class Door032Part : MonoBehaviour {

	private GameManager gameManager;
	public RoomController controller;
	public Transform moveTo;
	public bool inSitu;
	public Door032PartsController partsController;
	public TutorialStar star;

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void MovePart() {
		if(this.gameManager.GetDoorState () == 0) {
			this.controller.tutorialAnimator.SetInteger ("State", 0);
			star.Complete ();
			AudioSource.PlayClipAtPoint(this.gameManager.sndPushToInventory, Camera.main.transform.position);

			// The 0.5-second expo-eased move ends by setting inSitu, so the controller only counts
			// parts that have arrived.
			LeanTween.move (this.gameObject, moveTo.position, 0.5f).setEase(LeanTweenType.easeInOutExpo).setOnComplete (()=> {
				AudioSource.PlayClipAtPoint(this.gameManager.sndBeep, Camera.main.transform.position);
				this.inSitu = true;
				this.partsController.CheckParts ();
			});

			// The collider and component are disabled right away, so the part cannot be clicked
			// again during its flight.
			GetComponent<Collider> ().enabled = false;
			this.enabled = false;
		}
	}
}
