/*
 * Opens the door when clicked with a key and records the unlocked room in PlayerPrefs.
 */
using UnityEngine;

public class Door033OpenDoor : MonoBehaviour {

    private GameManager gameManager;
    public RoomController controller;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickDoor()
    {
        // Only reacts while the door state is 0, and only when the active inventory item is named
        // "Key".
        if (gameManager.GetDoorState() == 0)
        {
            PickedItem testItem = gameManager.GetInventoryController().GetActiveItem();
            if (testItem != null)
            {
                if (testItem.name.Equals("Key"))
                {
                    gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                    controller.tutorialAnimator.SetInteger("State", 0);
                    OpenThisDoor();
                }
            }
        }
    }

    private void OpenThisDoor()
    {
        controller.OpenDoor();

        // Only raises the stored value and never lowers it. It defaults to 1 when unset, so a
        // stored 40 stays 40.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 34)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 34);
        }

        PlayerPrefs.SetInt("Room034State", 1);
        // Writes the preferences out now rather than waiting for the application to quit.
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
