/*
 * Frees the diamond with the Pick, but only while the door is closed, the handle is down and its
 * basket is locked. The item is consumed and the diamond image moves to the basket.
 */
using UnityEngine;

public class Door077Diamond : MonoBehaviour {

	private GameManager gameManager;
	public Door077Handle handleController;
	public GameObject diamondInHole;
	public GameObject diamondInBasket;

	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void CrackDiamond()
	{
		if (gameManager.GetDoorState () == DoorStates.CLOSED) 
		{
			PickedItem picked = gameManager.GetInventoryController().GetActiveItem();
			if (handleController.isDown && handleController.basket.isLock && picked != null)
			{
				if (picked.name.Equals ("Pick")) {
					gameManager.GetInventoryController().GetActiveCell().ExtractItem (true);
					AudioSource.PlayClipAtPoint (gameManager.sndTick, Camera.main.transform.position);
					LeanTween.alpha (diamondInHole, 0, 0.3f);
					LeanTween.alpha (diamondInBasket, 1, 0.3f);
					GetComponent<Collider> ().enabled = false;
					// The collider and component are disabled after success, so the action runs
					// once.
					enabled = false;
				}
			}
		}
	}
}
