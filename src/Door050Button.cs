/*
 * A choice button in the elemental fight. A click plays a tap, stores btnId as the elemental's
 * usedBtn, which Hit compares with the current attack pattern, and clears the hint.
 */
using UnityEngine;

public class Door050Button : MonoBehaviour
{
    public int btnId;
    public Door050Elemental elemController;
    private GameManager gameManager;
    public RoomController controller;
    
    private void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickBtn()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
        elemController.usedBtn = btnId;
        controller.tutorialAnimator.SetInteger("State", 0);
    }
}
