/*
 * Trades the flask for a key. Clicking the gnome with FlackItem active while the door is closed
 * consumes the flask and plays a sound and the gnome animation. The key then fades in and moves in
 * two eased steps; only after that is its collider enabled and its star shown. Picking the key up
 * completes the key star.
 */
using UnityEngine;

public class Door070Gnome : MonoBehaviour {
	public RoomController controller;
	public GameObject key;
	public Animator gnome;
	public TutorialStar starGnome;
	public TutorialStar starKey;
	private GameManager gameManager;
	private bool isActive;

	void Update() {
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive) {
			isActive = true;
			starGnome.Show();
		}
	}

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		key.GetComponent<PickedItem>().OnPickup += () => {
			starKey.Complete();
		};
	}

	public void ClickGnome() {
		if(gameManager.GetDoorState() == DoorStates.CLOSED) {
			PickedItem item = gameManager.GetInventoryController().GetActiveItem();
			if(item != null && item.name.Equals("FlackItem")) {
				starGnome.Complete();
				gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
				AudioSource.PlayClipAtPoint(gameManager.sndHey, Camera.main.transform.position);
				gnome.SetTrigger("Default");
				// Disabling the gnome's collider makes the trade happen once.
				GetComponent<Collider>().enabled = false;
				LeanTween.alpha(key, 1f, 0.5f).setOnComplete(() => {
					LeanTween.moveLocal(key, new Vector3(-1.36f, 0.4f, -2f), 0.6f).setEase(LeanTweenType.easeInQuad).setOnComplete(() => {
						LeanTween.moveLocal(key, new Vector3(-1.9f, -1.3f, -2f), 0.7f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() => {
							key.GetComponent<Collider>().enabled = true;
							starKey.Show();
						});
					});
				});
			}
		}
	}
}
