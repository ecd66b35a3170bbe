/*
 * Runs the last step of room 77's puzzle. A tap on the door while the door is closed and the
 * active inventory item is named "DiamondInBasket" consumes that item and fades the diamond sprite
 * in. When the fade ends, both movable items go back home and stop taking touches, and the chain
 * lifts. Half a second later the door opens and progress is saved to PlayerPrefs. The door's
 * collider is turned off straight after the item is taken, so further taps are ignored during the
 * tweens.
 */
using UnityEngine;
using System;

public class Door077Door : MonoBehaviour
{
    private GameManager gameManager;
    public GameObject diamondInDoor;
    public GameObject chain;
    public Door077MoveItem item1;
    public Door077MoveItem item2;
    public RoomController controller;

	// Use this for initialization
	void Start ()
    {
        // The GameManager is looked up by tag here, so AddedDiamond must not run before Start.
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void AddedDiamond()
    {
        // Taps count only while the door is closed (DoorStates.CLOSED).
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem activeItem = gameManager.GetInventoryController().GetActiveItem();
            // The match is an exact, case-sensitive comparison with the GameObject name of the
            // active item.
            if (activeItem != null && activeItem.name.Equals("DiamondInBasket"))
            {
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
                LeanTween.alpha(diamondInDoor,1,0.3f).setOnComplete(() => 
                {
                    item1.MoveToStartPos();
                    item2.MoveToStartPos();
                    item1.GetComponent<Collider>().enabled = false;
                    item2.GetComponent<Collider>().enabled = false;
                    LeanTween.moveLocalY(chain, 5, 0.3f);
                    // Invoke takes the method name as a string, so renaming OpenThisDoor breaks
                    // this call without a compile error.
                    Invoke("OpenThisDoor", 0.5f);
                });
                GetComponent<Collider>().enabled = false;
            }
        }
    }

    void OpenThisDoor()
    {
        LeanTween.alpha(diamondInDoor,0,0.8f);
        controller.OpenDoor();
        // Progress only moves forward: a stored value of 77 becomes 78, a stored 90 stays 90, and
        // a missing key counts as 1.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 78)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 78);
        }
        PlayerPrefs.SetInt("Room078State", 1);
        PlayerPrefs.Save();
        enabled = false;
    }
}
