/*
 * A rock that a Pick item breaks. Clicking it with Pick active while the door is closed consumes
 * the pick, plays dust and a sound, fades the rock and disables its collider. On the first Update
 * in this room it shows every star and hooks pickup of each of the first four items to its
 * matching star.
 */
using UnityEngine;

public class Door071BlokerRock : MonoBehaviour {
	public RoomController controller;
	public ParticleSystem dust;
	public TutorialStar[] stars;
	public TutorialStar starLock;
	public TutorialStar starStone;
	public PickedItem[] items;
	private GameManager gameManager;
	private bool isActive;

	void Update () {
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive) {
			isActive = true;
			for (int i = 0; i < stars.Length; i++) {
				stars[i].Show();
			}
			starLock.Show();
			starStone.Show();

			// isActive means these handlers are added once. items and stars each need at least
			// four entries.
			items[0].OnPickup += () => {
				stars[0].Complete();
			};
			items[1].OnPickup += () => {
				stars[1].Complete();
			};
			items[2].OnPickup += () => {
				stars[2].Complete();
			};
			items[3].OnPickup += () => {
				stars[3].Complete();
			};
		}
	}

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickRock() {
		if(gameManager.GetDoorState() == DoorStates.CLOSED) {
			PickedItem item = gameManager.GetInventoryController().GetActiveItem();
			if(item != null && item.name.Equals("Pick")) {
				gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
				starStone.Complete();
				dust.Play();
				AudioSource.PlayClipAtPoint(gameManager.sndBlow, Camera.main.transform.position);
				LeanTween.alpha(gameObject, 0f, 0.5f);
				GetComponent<Collider>().enabled = false;
			}
		}
	}
}
