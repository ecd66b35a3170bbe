/*
 * Each item's CheckItems call clears the hint and schedules Delay for 0.5 s later. When all three
 * items are used, Delay slides the shield to local x 3 and, after the slide, enables the key's
 * collider; either way it refreshes the tutorial hint.
 */
using UnityEngine;

public class Door027Shield : MonoBehaviour
{
    public Door027Item[] items;
    public GameObject key;
    private GameManager gameManager;
    public RoomController controller;
    public Door027Tutorial tutorialController;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

    }

    public void CheckItems()
    {
        controller.tutorialAnimator.SetInteger("State", 0);

        Invoke("Delay", 0.5f);
        
    }

    public void Delay()
    {
        if (items[0].isUsed && items[1].isUsed && items[2].isUsed)
        {
            AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
            LeanTween.moveLocalX(gameObject, 3f, 0.5f).setOnComplete(()=> 
            {
                key.GetComponent<Collider>().enabled = true;
            });
        }
        tutorialController.Tutorial();
    }
}
