/*
 * Cracks the amulet stone when the player uses an item named "StoneItem" on it while the door is
 * closed. The item is consumed, particles and a hidden part are revealed, and the stone's collider
 * and component are switched off so this happens only once.
 */
using UnityEngine;

public class Door017AmuletStone : MonoBehaviour {

	GameManager gameManager;
	public RoomController controller;

	public GameObject particles;
	public GameObject part;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void HitAmuletStone () {
		// Any other item, an empty hand, or a door not closed leaves the stone unchanged.
		if(gameManager.GetDoorState() == DoorStates.CLOSED){
			PickedItem activeItem = gameManager.GetInventoryController ().GetActiveItem ();
			if (activeItem != null && activeItem.name.Equals("StoneItem")) {
				AudioSource.PlayClipAtPoint (gameManager.sndBlow, Camera.main.transform.position);
				gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
				particles.SetActive (true);
				gameObject.GetComponent<tk2dSprite> ().SetSprite ("Cracked_stone");
				part.SetActive (true);
				GetComponent<Collider> ().enabled = false;
				this.enabled = false;
			}
		}
	}
}
