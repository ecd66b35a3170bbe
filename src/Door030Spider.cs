/*
 * Animates a spider that guards a key behind a web, and handles the torch that removes it. Start
 * begins two self-repeating loops: a claw and leg shake, and a head swing that turns the web
 * collider off while the head moves. Clicking the spider with the Torch fades all its parts, then
 * hides the spider and web and makes the key clickable. Clicking the web while it is hidden
 * flashes it briefly. Update shows three tutorial stars and hooks the pickup events once, on the
 * first frame the room is active.
 */
using UnityEngine;

public class Door030Spider : MonoBehaviour {

	public GameObject head;
	public GameObject claw;
	public GameObject leg;
	public GameObject web;
	public GameObject key;
	/// <summary>
	/// True while the web flash runs; it blocks repeat clicks until HideWeb finishes fading the web
	/// out.
	/// </summary>
	public bool isUsed;
	public RoomController controller;
	private GameManager gameManager;
	public PickedItem torch;
	public TutorialStar starTorch;
	public TutorialStar starSpider;
	public TutorialStar starKey;
	/// <summary>
	/// Latch so the stars are shown and the OnPickup handlers subscribed only once; without it a
	/// handler would be added every frame.
	/// </summary>
	private bool isActive;

	void Update() {
		if(this.gameManager.GetActiveRoomId() == controller.roomID && !isActive) {
			isActive = true;
			starTorch.Show ();
			// Lambda subscriptions are never removed, so they last as long as the torch and key
			// objects.
			torch.OnPickup += () => {
				starTorch.Complete();
			};

			starSpider.Show ();
			starKey.Show ();

			key.GetComponent<PickedItem> ().OnPickup += () => {
				starKey.Complete();
			};
		}
	}

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		// Both loops start here and keep rescheduling themselves through Invoke.
		ShakeExtremity ();
		RotateHead ();
	}

	public void ClickSpider() {
		if(this.gameManager.GetDoorState () == 0) {
			PickedItem activeItem = this.gameManager.GetInventoryController ().GetActiveItem ();

			if(activeItem != null) {
				if(activeItem.name.Equals ("Torch")) {
					starSpider.Complete ();

					this.controller.tutorialAnimator.SetInteger ("State", 0);

					AudioSource.PlayClipAtPoint(this.gameManager.sndSteam, Camera.main.transform.position);
					this.gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);

					LeanTween.alpha(this.gameObject, 0f, 0.5f);
					LeanTween.alpha(head, 0f, 0.5f);
					LeanTween.alpha(claw, 0f, 0.5f);
					LeanTween.alpha(leg, 0f, 0.5f).setOnComplete(()=> {
						this.gameObject.SetActive(false);
						web.SetActive(false);
						key.GetComponent<Collider>().enabled = true;
						this.controller.tutorialAnimator.SetInteger ("State", 4);
					});
					this.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// The claw tweens to 0 then to -20 degrees. The leg tweens to -30 then back to 0, and its end
	/// schedules the next cycle one second later. Each leg swing takes 2 seconds, so a new cycle
	/// starts about every 5 seconds.
	/// </summary>
	public void ShakeExtremity() {
		LeanTween.rotateZ (claw, 0, 2f).setEase(LeanTweenType.easeInOutQuad).setOnComplete (() => {
			LeanTween.rotateZ (claw, -20, 2f).setEase(LeanTweenType.easeInOutQuad);
		});
			
		// Only the leg chain restarts the loop, so the claw follows the leg's timing.
		LeanTween.rotateZ (leg, -30, 2f).setEase(LeanTweenType.easeInOutQuad).setOnComplete (() => {
			LeanTween.rotateZ (leg, 0, 2f).setEase(LeanTweenType.easeInOutQuad).setOnComplete (() => {
				Invoke ("ReplayShake", 1f);
			});
		});
	}

	void ReplayShake() {
		ShakeExtremity ();
	}

	/// <summary>
	/// While the torch is in state 0, the tutorial shows State 1 during the swing and returns to
	/// State 0 after it.
	/// </summary>
	public void RotateHead() {
		if(torch.currentState == 0) {
			this.controller.tutorialAnimator.SetInteger ("State", 1);
		}

		// The web cannot be clicked while the head swings -50 then +50 degrees in two 0.5-second
		// tweens. Its collider comes back on when the swing ends, and the next swing follows 5
		// seconds later.
		web.GetComponent<Collider>().enabled = false;

		LeanTween.rotateZ (head, -50, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete (() => {
			LeanTween.rotateZ (head, 50, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete (() => {
				web.GetComponent<Collider>().enabled = true;

				if(torch.currentState == 0) {
					this.controller.tutorialAnimator.SetInteger ("State", 0);
				}

				Invoke ("ReplayRotate", 5f);
			});
		});
	}

	void ReplayRotate() {
		RotateHead ();
	}

	/// <summary>
	/// Fades the web in over 0.5 seconds, holds it for 2 seconds, then HideWeb fades it out.
	/// </summary>
	public void Click() {
		if(!isUsed) {
			isUsed = true;
			AudioSource.PlayClipAtPoint(this.gameManager.sndRustle, Camera.main.transform.position);

			LeanTween.alpha(web, 1f, 0.5f).setOnComplete(() => {
				Invoke("HideWeb", 2f);
			});
		}
	}

	/// <summary>
	/// isUsed is cleared only after the fade-out completes, so a new flash cannot overlap the old
	/// one.
	/// </summary>
	void HideWeb() {
		LeanTween.alpha (web, 0f, 0.5f).setOnComplete (() => {
			isUsed = false;
		});
	}
}
