/*
 * Opens the door when it is clicked while the door is closed and the active item is named Key; the
 * key is used up and the door opens at once, with no fade.
 */
using UnityEngine;

public class Door028Door : MonoBehaviour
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

                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                GetComponent<Collider>().enabled = false;
                OpenThisDoor();
                this.enabled = false;
            }
        }
    }

    private void OpenThisDoor()
    {
        controller.OpenDoor();

        // LastOpenedRoomID only ever rises here: a stored 30 stays 30, while the default of 1
        // becomes 29. Room029State is then set to 1 and saved.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 29)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 29);
        }
        PlayerPrefs.SetInt("Room029State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
