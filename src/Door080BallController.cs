/*
 * Finishes room 80 when the ball reports a correct press. It completes the star, marks the puzzle
 * done, deactivates the ball and this object, then opens the door and saves progress toward room
 * 81. Update shows the star once, when the room becomes active.
 */
using UnityEngine;

public class Door080BallController : MonoBehaviour
{
    public Door080Ball ball;
    public RoomController controller;
    public bool isComplete;
    public TutorialStar star;
    private bool isActive;

    void Update()
    {
        if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            star.Show();
        }
    }

    public void CheckBall()
    {
        if (ball.isRightPress)
        {
            star.Complete();
            isComplete = true;
            ball.OnRelease();
            ball.gameObject.SetActive(false);
            // Deactivating this object stops its Update, but OpenThisDoor still runs because it is
            // called directly.
            gameObject.SetActive(false);
            OpenThisDoor();
        }
    }

    void OpenThisDoor()
    {
        controller.OpenDoor();
        // Progress only moves forward: a stored 80 becomes 81, and a higher value is kept.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 81)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 81);
        }
        PlayerPrefs.SetInt("Room081State", 1);
        PlayerPrefs.Save();
        enabled = false;
    }
}
