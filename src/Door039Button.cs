/*
 * On click, plays a tap sound, stores this button's id as the Door039Elemental's used button, and
 * resets the tutorial animator state to 0.
 */
using UnityEngine;

public class Door039Button : MonoBehaviour {
    public int btnId;
    public Door039Elemental goblinController;
    GameManager gameManager;
    public RoomController controller;

    void Start() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

	public void ClickBtn() {
        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
        goblinController.usedBtn = btnId;
        controller.tutorialAnimator.SetInteger("State", 0);
    }
}
