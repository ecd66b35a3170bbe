/*
 * Collects one amulet part. TakePart completes the part's star, plays feedback, and disables
 * further clicks right away. Half a second later Delay flies the item to the amulet and fades it
 * along the way. When the move ends, the item is swapped for the part on the amulet and the parts
 * controller rechecks progress.
 */
using UnityEngine;

public class Door017Part : MonoBehaviour {

	GameManager gameManager;

	public RoomController controller;
	public GameObject item;
	public GameObject amuletPart;
	public GameObject amulet;
	public Door017PartsController partsController;

	public TutorialStar star;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void TakePart(){
		star.Complete ();
		AudioSource.PlayClipAtPoint (gameManager.sndRustle, Camera.main.transform.position);
		Invoke ("Delay", 0.5f);
		GetComponent<Collider> ().enabled = false;
		this.enabled = false;
        controller.tutorialAnimator.SetInteger("State", 0);
    }

	void Delay(){
		AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
		// The move takes 0.5 s and the fade starts 0.3 s into it, lasting 0.2 s, so the item
		// vanishes as it arrives.
		LeanTween.move (item, amulet.transform.position, 0.5f)
			.setOnComplete (delegate {
				item.SetActive (false);
				amuletPart.SetActive (true);
				partsController.CheckParts();
			});
		Invoke ("Alpha", 0.3f);
	}

	void Alpha(){
		LeanTween.alpha (item, 0, 0.2f);
	}
}
