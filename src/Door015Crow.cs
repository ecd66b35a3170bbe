/*
 * Plays the crow sound, refreshes the butterfly tutorial, and clicks the linked item once;
 * afterwards the crow's collider and component are switched off.
 */
using UnityEngine;

public class Door015Crow : MonoBehaviour {

	public PickedItem item;
	public Door015ButterflyController butController;
	GameManager gameManager;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void ClickCrow () {
		AudioSource.PlayClipAtPoint (gameManager.sndCrow, Camera.main.transform.position);
		butController.Tutorial ();
		item.Click ();
		GetComponent<Collider>().enabled = false;
		this.enabled = false;
	}
}
