/*
 * One tap point in room 41: pressing completes its star, fades it to full alpha, and then asks the
 * controller to recheck.
 */
using UnityEngine;

public class Door041Marker : MonoBehaviour {

	private GameManager gameManager;
	public RoomController controller;
	public Door041MarkerController markController;
	public TutorialStar star;

	void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void PressMarker(){
		star.Complete ();
		AudioSource.PlayClipAtPoint (gameManager.sndTap, Camera.main.transform.position);
		LeanTween.alpha (gameObject, 1, 0.3f).setOnComplete (() => {
			markController.CheckMarks ();
		});
		// The collider and component go off at once, so each marker counts only a single time.
		GetComponent<Collider>().enabled = false;
		enabled = false;
	}
}
