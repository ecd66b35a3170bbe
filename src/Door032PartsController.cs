/*
 * Collects the mosaic pieces. On the first active frame it shows every part's star. Each arrival
 * refreshes the tutorial, and once all nine parts are in place it fades in the finished mosaic,
 * reveals the key and hides the pieces. One second later it fades the mosaic out and makes the key
 * clickable.
 */
using UnityEngine;

public class Door032PartsController : MonoBehaviour {

	public Door032Part[] parts;
	public GameObject key;
	private GameManager gameManager;
	public GameObject activeMosaic;
	public RoomController controller;
	public Door032Tutorial tutorialController;
	private bool isActive;

	void Update() {
		if(this.gameManager.GetActiveRoomId() == controller.roomID && !isActive) {
			isActive = true;

			for(int i = 0; i < parts.Length; i++) {
				parts [i].star.Show ();
			}
		}
	}

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void CheckParts() {
		tutorialController.Tutorial ();

		// Checks exactly parts 0–8, so the array must hold at least nine parts.
		if(parts[0].inSitu && parts[1].inSitu && parts[2].inSitu && parts[3].inSitu && parts[4].inSitu && parts[5].inSitu && parts[6].inSitu && parts[7].inSitu && parts[8].inSitu) {
			this.controller.tutorialAnimator.SetInteger ("State", 0);

			AudioSource.PlayClipAtPoint(this.gameManager.sndMagic, Camera.main.transform.position);
			// The inventory is cleaned up when the mosaic completes, before the key appears.
			this.gameManager.GetInventoryController ().CleanUp ();

			LeanTween.alpha (activeMosaic, 1f, 0.5f).setOnComplete (()=> {
				key.SetActive (true);

				foreach(Door032Part part in parts) {
					part.gameObject.SetActive(false);
				}

				Invoke("Delay", 1f);
			});
		}
	}

	/// <summary>
	/// The key's collider is enabled only after the mosaic has faded out, and the tutorial then
	/// moves to State 22.
	/// </summary>
	void Delay() {
		LeanTween.alpha(activeMosaic, 0f, 0.5f).setOnComplete(() => {
			key.GetComponent<Collider>().enabled = true;
			this.controller.tutorialAnimator.SetInteger ("State", 22);
		});
		this.enabled = false;
	}
}
