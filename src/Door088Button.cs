/*
 * Records the pressed button's btnId in Door088Elemental.usedBtn, which the elemental reads when a
 * strike lands and resets to 0 when the next strike starts.
 */
using UnityEngine;

public class Door088Button : MonoBehaviour
{
    public int btnId;
    public Door088Elemental elemController;
    GameManager gameManager;
    public RoomController controller;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").
            GetComponent<GameManager>();
    }

    public void ClickBtn()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndTap,
                        Camera.main.transform.position);
        elemController.usedBtn = btnId;

        controller.tutorialAnimator.SetInteger("State", 0);
    }
}
