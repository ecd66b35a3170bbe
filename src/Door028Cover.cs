/*
 * Reveals a hidden item when the cover is clicked while the door is closed and the active item has
 * the name in itemName. The item is used up, showItem appears and fades in, and the cover's
 * collider and component are turned off, so this happens only once.
 */
using UnityEngine;

public class Door028Cover : MonoBehaviour
{
    public GameObject showItem;
    private GameManager gameManager;
    public string itemName;
    public RoomController controller; 
    public Door028Tutorial tutorialController;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickCover()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem item = gameManager.GetInventoryController().GetActiveItem();
            if (item != null && item.name.Equals(itemName))
            {
                controller.tutorialAnimator.SetInteger("State", 0);
                // Covers are told apart by object name. WallCover gets the blow sound and, after
                // the fade, tutorial State 9. Any other cover gets the touch sound and asks
                // tutorialController for its next hint.
                if (gameObject.name.Equals("WallCover"))
                {
                    AudioSource.PlayClipAtPoint(gameManager.sndBlow, Camera.main.transform.position);
                }
                else
                {
                    AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
                }
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);            
                showItem.SetActive(true);
                LeanTween.alpha(gameObject, 1, 0.5f);
                LeanTween.alpha(showItem, 1, 0.5f).setOnComplete(()=> 
                {
                    if (gameObject.name.Equals("WallCover"))
                    {
                        controller.tutorialAnimator.SetInteger("State", 9);
                    }
                    else
                    {
                        tutorialController.Tutorial();
                    }
                });
                GetComponent<Collider>().enabled = false;
                this.enabled = false;
            }
        }
    }
}
