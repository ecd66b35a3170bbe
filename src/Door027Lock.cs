/*
 * Opens the door when the lock is clicked while the door is closed and the active item is named
 * Key. The key is used up and the lock fades out. Only after that fade does OpenThisDoor open the
 * door and save progress.
 */
using UnityEngine;

public class Door027Lock : MonoBehaviour
{
    private GameManager gameManager;
    public RoomController controller;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void OpenLock()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem item = gameManager.GetInventoryController().GetActiveItem();
            if (item != null && item.name.Equals("Key"))
            {
                controller.tutorialAnimator.SetInteger("State", 0);
                AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                LeanTween.alpha(gameObject, 0, 0.5f).setOnComplete(()=> 
                {
                    OpenThisDoor();
                });
                // The collider is turned off at once, so clicks made during the 0.5 s fade do not
                // hit the lock again.
                GetComponent<Collider>().enabled = false;
                
                
                this.enabled = false;
            }
        }
    }

    private void OpenThisDoor()
    {
        controller.OpenDoor();

        // LastOpenedRoomID becomes 28 only if the stored value (default 1) is lower; Room028State
        // is then set to 1 and saved.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 28)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 28);
        }
        PlayerPrefs.SetInt("Room028State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
