/*
 * Places one gem item. The first time the room becomes active, the item's star is shown. MoveItem
 * completes that star and slides the item to moveTo. An item named HeatGem is then replaced by the
 * heat object, and one named KeyGem turns and opens the chest. Finally the shield is told to
 * recheck its items.
 */
using UnityEngine;

public class Door027Item : MonoBehaviour
{
    public Vector3 moveTo;
    public RoomController controller;
    public Door027Chest chest;
    public GameObject heat;
    public bool isUsed;
    public Door027Shield shield;

    public TutorialStar star;
    private bool isActive;

    private GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    private void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            star.Show();
        }
    }
    public void MoveItem()
    {
        star.Complete();

        AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
        GetComponent<Collider>().enabled = false;
        LeanTween.moveLocal(gameObject, moveTo, 0.5f).setOnComplete(()=> 
        {
            if (gameObject.name.Equals("HeatGem"))
            {
                LeanTween.alpha(gameObject, 0, 0.3f);
                LeanTween.alpha(heat, 1, 0.5f);
            }
        });

        if (gameObject.name.Equals("KeyGem"))
        {
            LeanTween.rotateZ(gameObject, 0, 0.5f).setOnComplete(()=> 
            {
                chest.OpenChest();
            });
        }

        // isUsed is set before CheckItems, so it is already true when the shield's delayed check
        // reads it.
        isUsed = true;
        shield.CheckItems();
        this.enabled = false;
    }
}
