/*
 * A one-time click on a stone resets the tutorial animation and plays a touch sound. The stone
 * sinks and fades, then deactivates. It also hands interaction to part and advances the tutorial.
 */
using UnityEngine;

public class Door032Stone : MonoBehaviour {

    public GameObject part;
    private GameManager gameManager;
    public RoomController controller;

    public Door032Tutorial tutorialController;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickStone()
    {
        controller.tutorialAnimator.SetInteger("State", 0);
        AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
        LeanTween.moveLocalY(gameObject, -1.7f, 0.6f).setEase(LeanTweenType.easeInOutExpo).setOnComplete(() =>
        {
            // Runs after the 0.6 s move. The 0.5 s fade has already ended by then.
            gameObject.SetActive(false);
        });
        LeanTween.alpha(gameObject, 0f, 0.5f);
        // Part becomes clickable at once, not when the tween ends.
        part.GetComponent<Collider>().enabled = true;
        this.GetComponent<Collider>().enabled = false;
        tutorialController.Tutorial();
        this.enabled = false;

    }
}
