/*
 * Drives a three-digit combination lock. It shows a keyboard star once its room is active, slides
 * the lock in or out with LeanTween, and checks the digits whenever a Door038Number changes.
 * CheckCode raises the tutorial state as each leading digit matches. When the switcher values read
 * 5, 0 and 3, it disables the ball and the digit colliders, slides the lock away, and then opens
 * the door.
 */
using UnityEngine;

public class Door038LockController : MonoBehaviour {
    public RoomController controller;
    public Door038Number[] numbers;
    public Collider ball;
    public TutorialStar starKeyboard;
    GameManager gameManager;
    /// <summary>
    /// Latches after the first active frame, so starKeyboard.Show runs only once.
    /// </summary>
    bool isActive = false;

    void Update() {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive) {
            isActive = true;
            starKeyboard.Show();
        }
    }

    void Start () {
        gameManager = GameManager.Instance;
    }

    public void ShowLock() {
        starKeyboard.Complete();
        controller.tutorialAnimator.SetInteger("State", 0);
        AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
        // The collider is enabled only after the one-second slide-in finishes, so the lock cannot
        // be clicked while it is moving.
        LeanTween.moveLocalY(this.gameObject, 0, 1).setOnComplete(() => {
            GetComponent<Collider>().enabled = true;
            controller.tutorialAnimator.SetInteger("State", 2);
        });
    }

    public void HideLock() {
        // Once the level is complete, the tutorial state is left as it is.
        if(controller.IsCompleteLevel() != true) {
            controller.tutorialAnimator.SetInteger("State", 0);
        }        
        AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
        LeanTween.moveLocalY(this.gameObject, 6, 1).setOnComplete(() => {
            GetComponent<Collider>().enabled = false;
        });
    }

    public void CheckCode() {
        if (numbers[0].switcher == 5) {
            controller.tutorialAnimator.SetInteger("State", 3);
            if (numbers[1].switcher == 0) {
                controller.tutorialAnimator.SetInteger("State", 4);
                if (numbers[2].switcher == 3) {
                    controller.tutorialAnimator.SetInteger("State", 0);
                    ball.enabled = false;
                    AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
                    // The door opens only after the slide to Y 6 completes. The digit colliders
                    // below are disabled at once, so the code cannot change during the slide.
                    LeanTween.moveLocalY(this.gameObject, 6, 1).setOnComplete(() => {
                        OpenThisDoor();
                    });
                    foreach (Door038Number number in numbers) {
                        number.GetComponent<Collider>().enabled = false;
                    }
                }
            }
        } else {
            controller.tutorialAnimator.SetInteger("State", 2);
        }
    }

    void OpenThisDoor() {
        controller.OpenDoor();
        // Same rule as for room 38: the stored value is raised to 39 only when it is lower.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 39) {
            PlayerPrefs.SetInt("LastOpenedRoomID", 39);
        }
        PlayerPrefs.SetInt("Room039State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
