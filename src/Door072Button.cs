/*
 * A keypad button. A click completes its star, plays a click and fades the button to full alpha.
 * The button's value string reaches the controller only when that 0.2 s fade ends. Its star shows
 * on the first Update in which the room is active.
 */
using UnityEngine;

public class Door072Button : MonoBehaviour {
	public string value; 
	public Door072Controller buttonController;
	public TutorialStar star;
	public RoomController controller;
	private GameManager gameManager;
	private bool isActive;

	void Update () {
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive) {
			isActive = true;
			star.Show();
		}
	}

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickButton() {
		star.Complete();
		AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
		LeanTween.alpha(gameObject, 1f, 0.2f).setOnComplete(() => {
			buttonController.PutValue(value); 
		});
	}
}
