/*
 * Slides one of two number locks into view and back. Both locks share the controller's isShow
 * flag, so only one can be shown at a time. During a slide every related collider is off. When it
 * ends, the shown lock's number wheels become clickable, and after hiding, only unsolved locks can
 * be opened again.
 */
using UnityEngine;

public class Door018Lock : MonoBehaviour {

	public Door018LockController lockController;
	GameManager gameManager;
	/// <summary>
	/// toPos is the hidden x; moveTo is the shown x.
	/// </summary>
	public int toPos;
	public GameObject[] numbers;
	public GameObject[] locks;
	public RoomController controller;
	public float moveTo;
	public bool isValidPass;
	public TutorialStar star;

	bool isActive;
	void Update(){
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive){
			isActive = true;
			star.Show ();
		}
	}

	void Start () {
		gameManager = GameManager.Instance;
	}

	/// <summary>
	/// Ignored while any lock is already shown, because isShow lives on the shared controller.
	/// </summary>
	public void ShowLock(){
		if (!lockController.isShow) {
            star.Complete ();
            controller.tutorialAnimator.SetInteger("State", 0);
			AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
			foreach (GameObject g in locks) {
				g.GetComponent<Collider> ().enabled = false;
			}
			foreach (GameObject g in numbers) {
				g.GetComponent<Collider> ().enabled = false;
			}
			GetComponent<Collider> ().enabled = false;
			LeanTween.moveLocalX (this.gameObject, moveTo, 1f)
				.setEase (LeanTweenType.easeInOutQuad)
				.setOnComplete (delegate {
					// The hint after the slide depends on the object's name; a name other than
					// "LeftLock" or "RightLock" leaves the state at 0.
					if(name.Equals("LeftLock")){
                        controller.tutorialAnimator.SetInteger("State", 4);
                    } else if (name.Equals("RightLock")){
                        controller.tutorialAnimator.SetInteger("State", 7);
                    }
					GetComponent<Collider> ().enabled = true;
					lockController.isShow = true;
					foreach (GameObject g in numbers) {
						g.GetComponent<Collider> ().enabled = true;
					}
				});
		}
	}

	/// <summary>
	/// Called by the player to close the lock, and by the controller once the lock's code is
	/// correct.
	/// </summary>
	public void HideLock(){
		if (lockController.isShow) {
            controller.tutorialAnimator.SetInteger("State", 0);
            AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
			GetComponent<Collider> ().enabled = false;
			foreach (GameObject g in numbers) {
				g.GetComponent<Collider> ().enabled = false;
			}
			LeanTween.moveLocalX (this.gameObject, toPos, 1f)
				.setEase (LeanTweenType.easeInOutQuad)
				.setOnComplete (delegate {
					if(name.Equals("LeftLock")){
                        controller.tutorialAnimator.SetInteger("State", 2);
                    } else if(!controller.IsCompleteLevel()) {
                        controller.tutorialAnimator.SetInteger("State", 1);
                    }
					lockController.isShow = false;
					// A solved lock's opener stays disabled, so it cannot be shown again.
					if(!lockController.leftLock.isValidPass){
						locks[0].GetComponent<Collider>().enabled = true;
					}
					if(!lockController.rightLock.isValidPass){
						locks[1].GetComponent<Collider>().enabled = true;
					}
				});
		}
	}
}
