/*
 * Checks the two three-wheel combinations each time a wheel changes. A lock whose wheels match is
 * hidden, its opener disabled, and its isValidPass set. When both locks are solved, every
 * butterfly flies off and the door opens. Tutorial sets hints for the lock currently shown, found
 * by its x position.
 */
using UnityEngine;

public class Door018LockController : MonoBehaviour {

	public bool isShow;
	public Door018Lock leftLock;
	public Door018Lock rightLock;
	public RoomController controller;
	public Door018Butterfly[] butterfly;
	GameManager gameManager;

	void Start(){
		gameManager = GameManager.Instance;
	}

	/// <summary>
	/// Tutorial runs first, so the hint tracks each wheel change even when the code is still wrong.
	/// </summary>
	public void CheckCode(){
        Tutorial();
		// isValidPass makes each solve happen once. The left lock needs wheel switcher values 6,
		// 2, 3.
		if (!leftLock.isValidPass && leftLock.numbers[0].GetComponent<Door018Number>().switcher == 6
			&& leftLock.numbers[1].GetComponent<Door018Number>().switcher == 2
			&& leftLock.numbers[2].GetComponent<Door018Number>().switcher == 3) {
			AudioSource.PlayClipAtPoint (gameManager.sndMagic, Camera.main.transform.position);
			leftLock.HideLock ();
			leftLock.locks [0].GetComponent<Collider> ().enabled = false;
			leftLock.isValidPass = true;
		}
		// The right lock needs switcher values 3, 2, 6, the left values in reverse.
		if (!rightLock.isValidPass && rightLock.numbers[0].GetComponent<Door018Number>().switcher == 3
			&& rightLock.numbers[1].GetComponent<Door018Number>().switcher == 2
			&& rightLock.numbers[2].GetComponent<Door018Number>().switcher == 6) {
			AudioSource.PlayClipAtPoint (gameManager.sndMagic, Camera.main.transform.position);
			rightLock.HideLock ();
			rightLock.locks [1].GetComponent<Collider> ().enabled = false;
			rightLock.isValidPass = true;
		}
		if (leftLock.isValidPass && rightLock.isValidPass) {
            controller.tutorialAnimator.SetInteger("State", 0);
            foreach(Door018Butterfly b in butterfly){
				b.MoveButterfly ();
			}
			OpenThisDoor ();
		}
	}

	void OpenThisDoor(){
                        controller.OpenDoor ();
		// Raises the saved furthest room to 19 without lowering it.
		if(PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 19){
			PlayerPrefs.SetInt ("LastOpenedRoomID", 19);
		}
		PlayerPrefs.SetInt ("Room019State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;

	}

    /// <summary>
    /// The left lock counts as shown when its local x is above -2, and the right lock when its x is
    /// below 2. The left one is tested first. Each nested wheel match replaces the hint, so with
    /// the left wheels at 6 and 2 but not 3, the state ends at 6.
    /// </summary>
    void Tutorial(){
        if(leftLock.transform.localPosition.x > -2){
            if(leftLock.numbers[0].GetComponent<Door018Number>().switcher == 6){
                controller.tutorialAnimator.SetInteger("State", 5);
                if (leftLock.numbers[1].GetComponent<Door018Number>().switcher == 2){
                    controller.tutorialAnimator.SetInteger("State", 6);
                    if (leftLock.numbers[2].GetComponent<Door018Number>().switcher == 3){
                        controller.tutorialAnimator.SetInteger("State", 3);
                    }
                }
            } else{
                controller.tutorialAnimator.SetInteger("State", 4);
            }
        } else if (rightLock.transform.localPosition.x < 2) {
            if(rightLock.numbers[0].GetComponent<Door018Number>().switcher == 3){
                controller.tutorialAnimator.SetInteger("State", 8);
                if (rightLock.numbers[1].GetComponent<Door018Number>().switcher == 2){
                    controller.tutorialAnimator.SetInteger("State", 9);
                    if (rightLock.numbers[2].GetComponent<Door018Number>().switcher == 6){
                        controller.tutorialAnimator.SetInteger("State", 3);
                    }
                }
            } else {
                controller.tutorialAnimator.SetInteger("State", 7);
            }
        }
    }
}
