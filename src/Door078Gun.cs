/*
 * The gun puzzle in room 78. ClickGun reacts according to the active inventory item. With an empty
 * hand, the first click opens the cover and hands out the bullet. Powder is accepted at any time,
 * the bullet only once the powder reference compares equal to null, and the ramrod item only once
 * both powder and bullet do. Loading the ramrod item fades in the ramrod, whose strokes
 * (Door078Ramrod) finish loading the gun. Update shows the room's stars and hooks the pickup
 * handlers on the first frame this room is active.
 */
using UnityEngine;

public class Door078Gun : MonoBehaviour
{
    private GameManager gameManager;
    private TutorialManager tutorialManager;
    private bool gunOpen;
    public RoomController controller;
    public GameObject gunCover;
    public GameObject ramrod;
    public PickedItem bullet;
    public PickedItem powder;
    public PickedItem ramrodItem;
    public TutorialStar starBullet;
    public TutorialStar starPowder;
    public TutorialStar starRamrodItem;
    public TutorialStar starRamrod;
    public TutorialStar starKey;
    public TutorialStar starLock;
    public TutorialStar starGun;
    private bool isActive;

    void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            starBullet.Show();
            bullet.OnPickup += () => 
            {
                starBullet.Complete();
            };
            starPowder.Show();
            powder.OnPickup += () => 
            {
                starPowder.Complete();
            };
            starRamrodItem.Show();
            ramrodItem.OnPickup += () => 
            {
                starRamrodItem.Complete();
            };
            starKey.Show();
            starLock.Show();
            starGun.Show();
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Unlike the other scripts, this one takes both managers from their singletons rather than
        // searching by tag.
        gameManager = GameManager.Instance;
        tutorialManager = TutorialManager.Instance;
	}

    public void ClickGun()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem activeItem = gameManager.GetInventoryController().GetActiveItem();
            // gunOpen lets the cover open only once. The collider stays off while the cover
            // rotates and comes back on after the bullet has been handed out.
            if (activeItem == null && !gunOpen)
            {
                GetComponent<Collider>().enabled = false;
                gunOpen = true;
                AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
                LeanTween.rotateZ(gunCover, 0, 0.5f).setOnComplete(() =>
                {
                    bullet.Click();
                    GetComponent<Collider>().enabled = true;
                });

            }
            else if (activeItem != null && activeItem.name.Equals("PowderItem"))
            {
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
            }
            else if (activeItem != null && activeItem.name.Equals("Bullet") && powder == null)
            {
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
            }
            else if (activeItem != null && activeItem.name.Equals("RamrodItem") && powder == null && bullet == null)
            {
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                starRamrod.Show();
                tutorialManager.Scrub(ramrod.transform.position,transform.position,1);
                AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
                // The gun's star is completed only on the ramrod step, which is the last item
                // accepted.
                starGun.Complete();
                LeanTween.alpha(ramrod, 1, 0.3f).setOnComplete(() => 
                {
                    // The ramrod's collider is enabled only after the fade-in ends, so it cannot
                    // be dragged while it is still invisible.
                    ramrod.GetComponent<Collider>().enabled = true;
                });
            }
        }
    }
}
