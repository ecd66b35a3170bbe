/*
 * A click plays a tap, stores btnId in the elemental controller's usedBtn and sets the room's
 * tutorial animator State to 0.
 */
using UnityEngine;

public class Door073Button : MonoBehaviour {
	public int btnId;
	public Door073Elemental elemController;
	private GameManager gameManager;
	public RoomController controller;

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickBtn() {
		AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		elemController.usedBtn = btnId;
		controller.tutorialAnimator.SetInteger("State", 0);
	}
}
