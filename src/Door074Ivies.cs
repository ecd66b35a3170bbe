/*
 * Shows the room-74 tutorial stars on first entry and handles cutting the ivies with the machete,
 * which drops the rock, breaks the box and reveals the icebreaker.
 */
using UnityEngine;
using System;

public class Door074Ivies : MonoBehaviour {

	public GameObject rock;
	public GameObject icebreaker;
	public GameObject brokenBox;
	public GameObject box;

	public TutorialStar starMachete;
	public TutorialStar starStone;
	public TutorialStar starIcebreaker;
	public TutorialStar starDoor;

	public RoomController controller;
	public PickedItem machete;
	
	private GameManager gameManager;
	private bool isActive = false;

	void Update() {

		// isActive makes this block run once, so each pickup handler is subscribed only once.
		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			starMachete.Show();
			starStone.Show();
			starDoor.Show();
			machete.OnPickup += () => {
				starMachete.Complete();
			};

			icebreaker.GetComponent<PickedItem> ().OnPickup += () => {
				starIcebreaker.Complete();
			};
		}
	}

	void Start () {
		gameManager = GameManager.Instance;
	}

	public void CutIvies()
	{
		if (gameManager.GetDoorState () == DoorStates.CLOSED) 
		{
			PickedItem picked = gameManager.GetInventoryController().GetActiveItem();
			if(picked != null)
			{
				// Only an active item named Machete works, and it is consumed from its inventory
				// cell.
				if (picked.name.Equals ("Machete")) {
					starStone.Complete();
					gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
					LeanTween.alpha (gameObject, 0, 0.3f);
					LeanTween.moveLocalY (rock, -4, 0.6f).setOnComplete (() => {
						AudioSource.PlayClipAtPoint (gameManager.sndBlow, Camera.main.transform.position);
						LeanTween.alpha (rock, 0, 0.3f);
						LeanTween.alpha (box, 0, 0.3f);
						LeanTween.alpha (brokenBox, 1, 0.3f);
						starIcebreaker.Show();
						LeanTween.alpha(icebreaker, 1, 0.3f).setOnComplete(()=>
						{
							// The icebreaker becomes clickable only after it has fully faded in.
							icebreaker.GetComponent<Collider>().enabled = true;
						});
					});
				}
			}
		}
	}
}
