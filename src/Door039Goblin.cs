/*
 * Goblin drag fight: pressing starts the hit animation. While the press is held, each crossing of
 * the line x = 0 inside the y band -0.5 to 1.6 deals 2 damage to Door039HP. Death fades the
 * goblin, then opens the door to room 40 and saves that progress.
 */
using UnityEngine;

public class Door039Goblin : MonoBehaviour {

	public Door039HP healthController;
	private Vector3 mousePosition;
	private bool isUsed;
	private bool isPressed;
	private GameManager gameManager;
	public RoomController controller;
	public GameObject goblinSprite;
	public GameObject hpLine;

	void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void OnDown(){
		isPressed = true;
		GetComponent<Animator> ().SetTrigger ("Hit");
	}

	public void OnRelease(){
		isPressed = false;
		// Once the goblin is dead, the Default trigger is skipped so the animator is not reset.
		if (!healthController.isDeath) {
			GetComponent<Animator> ().SetTrigger ("Default");
		}
	} 

	void Update(){
		if (isPressed) {
			mousePosition = Input.mousePosition;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
			if (mousePosition.y < 1.6f && mousePosition.y > -0.5f) {
				// The distance to (0, y) is just |x|. A hit needs |x| under 0.3 with isUsed false,
				// and isUsed re-arms only beyond 0.7, so a swipe from x -1 to 1 scores once.
				if(Vector2.Distance(mousePosition,new Vector2(0,mousePosition.y)) < 0.3f && !isUsed){
					isUsed = true;
					healthController.Hit(2);
					AudioSource.PlayClipAtPoint(gameManager.sndHit,Camera.main.transform.position);
				}else if(Vector2.Distance(mousePosition,new Vector2(0,mousePosition.y)) > 0.7f && isUsed){
					isUsed = false;
				}
			}
		}
	}

	public void Death(){
		controller.tutorialAnimator.SetInteger ("State", 0);
		GetComponent<Animator>().enabled = false;
		LeanTween.alpha (hpLine, 0, 0.5f);
		LeanTween.alpha (goblinSprite, 0, 0.5f).setOnComplete (() => {
			OpenThisDoor();
		});
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 40) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 40);
		}
		PlayerPrefs.SetInt ("Room040State", 1);
		PlayerPrefs.Save ();
		enabled = false;
	}
}
