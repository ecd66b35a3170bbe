/*
 * A click completes this apple's tutorial star, plays a chime and appends this apple's value
 * string to the controller's entered sequence.
 */
using UnityEngine;

public class Door058Apple: MonoBehaviour
{
    public string value;
    public Door058Controller applesController;
    public TutorialStar star;

    private GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void Click()
    {
        star.Complete();

        AudioSource.PlayClipAtPoint(gameManager.sndCrystal, Camera.main.transform.position);
        applesController.PutValue(value);
    }
}
