/*
 * Clicking the gem changes its sprite, disables its collider so it can be clicked only once, and
 * tweens it to validPosition over 0.5 s. isRightPos is set and the controller asked to check all
 * gems only when that tween ends, so a gem still moving does not count. The push sound plays at
 * the click, not on arrival.
 */
using UnityEngine;

public class Door059Gem : MonoBehaviour
{
    public Vector3 validPosition;

    public bool isRightPos = false;

    public Door059GemController gemController;
    public RoomController controller;
    public TutorialStar star;

    private GameManager gameManager;
    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickGem()
    {
        star.Complete();
        controller.tutorialAnimator.SetInteger("State", 0);

        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);

        GetComponent<tk2dSprite>().SetSprite("GemDoor");

        if (GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = false;
        }

            LeanTween.moveLocal(gameObject, validPosition, 0.5f).setOnComplete(() =>
        {
            isRightPos = true;
            gemController.CheckGems();
        });

        AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
    }

    
}
