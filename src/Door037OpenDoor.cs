/*
 * Opens the door when it is clicked while the door state is 0 and the active inventory item is
 * named Key. The key is consumed. Opening raises the saved progress in PlayerPrefs, marks room 38
 * as available and disables this component.
 */
using UnityEngine;

public class Door037OpenDoor : MonoBehaviour {
    GameManager gameManager;
    public RoomController controller;
    void Start() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickDoor() {
        if (gameManager.GetDoorState() == 0) {
            PickedItem tool = gameManager.GetInventoryController().GetActiveItem();
            if (tool != null)
                if (tool.name.Equals("Key")) {
                    gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                    controller.tutorialAnimator.SetInteger("State", 0);
                    OpenThisDoor();
                }
        }
    }

    void OpenThisDoor() {
        controller.OpenDoor();
        // Raised only when lower. A stored 40 stays 40, a stored 20 becomes 38, and a missing key
        // reads as 1.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 38) {
            PlayerPrefs.SetInt("LastOpenedRoomID", 38);
        }
        PlayerPrefs.SetInt("Room038State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
