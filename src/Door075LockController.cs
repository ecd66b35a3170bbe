/*
 * Controls the room-75 combination lock. ShowLock and HideLock slide it in and out, with its
 * collider enabled only while shown. CheckCode is called by each Door075Number after a change and
 * opens the door when all three digits match.
 */
using UnityEngine;

public class Door075LockController : MonoBehaviour {

	public RoomController controller;
	public Door075Number[] numbers;
	public Collider door;
	private GameManager gameManager;

	public TutorialStar star;
	private bool isActive = false;

	void Update() {

		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			star.Show ();
		}
	}

	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ShowLock()
	{
		star.Complete ();
		// The tutorial state is cleared during the slide and set to 2 once the lock is usable.
		controller.tutorialAnimator.SetInteger ("State", 0);
		AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
		LeanTween.moveLocalY (gameObject, 0, 1f).setOnComplete (() => {
			GetComponent<Collider> ().enabled = true;
			controller.tutorialAnimator.SetInteger ("State", 2);
		});
	}

	public void HideLock()
	{
		controller.tutorialAnimator.SetInteger ("State", 0);
		AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
		LeanTween.moveLocalY (gameObject, 6, 1f).setOnComplete (() => {
			GetComponent<Collider> ().enabled = false;
		});
	}

	public void CheckCode()
	{
		// Required switcher values are 7, 2 and 3. The hint moves to 3 and then 4 as the leading
		// digits match, and back to 2 when the first is wrong. ChangeNumber increments after
		// setting the sprite, so switcher 7 means the digit 6 is showing.
		if (numbers [0].switcher == 7) {
			controller.tutorialAnimator.SetInteger ("State", 3);
			if (numbers [1].switcher == 2) {
				controller.tutorialAnimator.SetInteger ("State", 4);
				if (numbers [2].switcher == 3) {
					controller.tutorialAnimator.SetInteger ("State", 0);
					AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
					// On success the door collider and every digit collider are turned off, so
					// nothing changes the lock while it slides away.
					door.enabled = false;
					LeanTween.moveLocalY (gameObject, 6, 1f).setOnComplete (() => {
						OpenThisDoor ();
					});
					foreach (Door075Number number in numbers) {
						number.GetComponent<Collider> ().enabled = false;
					}
				}
			}
		} else {
			controller.tutorialAnimator.SetInteger ("State", 2);
		}
	}

	void OpenThisDoor()
	{
		controller.OpenDoor ();
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 76) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 76);
		}
		PlayerPrefs.SetInt ("Room076State",1);
		PlayerPrefs.Save ();
		enabled = false;
	}
}
