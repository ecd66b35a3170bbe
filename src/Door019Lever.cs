/*
 * Turns the lever into a normal pickable item once an item named "StakeItem" is used on it with
 * the door closed. The stake is consumed, the PickedItem component is enabled, and that item is
 * clicked 0.1 s later.
 */
using UnityEngine;

public class Door019Lever : MonoBehaviour {
	GameManager gameManager;
	public RoomController controller;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void TakeLever(){
		if(gameManager.GetDoorState() == DoorStates.CLOSED){
			PickedItem activeItem = gameManager.GetInventoryController ().GetActiveItem ();
			if (activeItem != null && activeItem.name.Equals("StakeItem")) {
				AudioSource.PlayClipAtPoint (gameManager.sndClick, Camera.main.transform.position);
				gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
				gameObject.GetComponent<PickedItem> ().enabled = true;
                Invoke("Delay", 0.1f);
            }
		}
	}

    void Delay(){
        gameObject.GetComponent<PickedItem>().Click();
    }
}
