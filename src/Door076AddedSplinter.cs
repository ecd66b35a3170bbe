/*
 * One splinter slot: clicking with the item named itemName consumes it, fades the splinter in and
 * then reports to the light controller.
 */
using UnityEngine;

public class Door076AddedSplinter : MonoBehaviour {

	private GameManager gameManager;
	public string itemName;
	public bool isActive = false;
	public Door076LightController lightController;

	public TutorialStar star;
	
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void AddedSplinter()
	{
		if (gameManager.GetDoorState () == DoorStates.CLOSED) 
		{
			PickedItem picked = gameManager.GetInventoryController().GetActiveItem();
			if(picked != null)
			{
				if (picked.name.Equals (itemName)) {
					star.Complete();
					gameManager.GetInventoryController().GetActiveCell().ExtractItem (true);
					LeanTween.alpha (gameObject,1,0.3f).setOnComplete (() => {
						isActive = true;
						lightController.CheckActiveSplinter();
					});
					// The collider and component are disabled at once, so the slot accepts only
					// one item.
					GetComponent<Collider> ().enabled = false;
					enabled = false;
				}
			}
		}
	}
}
