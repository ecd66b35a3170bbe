/*
 * A slot for a face item: it shows its tutorial stars when the room becomes active. When the
 * matching item is used on it while the door is closed, it consumes that item and fades the face
 * in.
 */
using DG.Tweening;
using UnityEngine;

public class Door084StoneFace : MonoBehaviour
{
	public string itemName;

	public TutorialStar starFace;

	public TutorialStar starStone;

	public RoomController controller;

	public PickedItem item;

	private GameManager gameManager;

	private bool isActive;

	private void Update()
	{
		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			starFace.Show();
			starStone.Show();
			// Subscribed inside the isActive guard, so the pickup handler is added only once.
			item.OnPickup += () =>
			{
				starStone.Complete();
			};
		}
	}

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void AddedFace()
	{
		if (gameManager.GetDoorState() != DoorStates.CLOSED)
		{
			return;
		}
		PickedItem activeItem = gameManager.GetInventoryController().GetActiveItem();
		if (activeItem == null || !activeItem.name.Equals(itemName))
		{
			return;
		}
		starFace.Complete();
		gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
		AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
		LeanTween.alpha(gameObject, 1f, 0.3f);
		// The collider and component are turned off so the face takes the item only once.
		GetComponent<Collider>().enabled = false;
		enabled = false;
	}
}
