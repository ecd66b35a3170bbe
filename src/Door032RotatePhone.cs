/*
 * Waits for the device to be tilted while room 32 is active. Once the accelerometer's y has read
 * at least 0.7 for more than 0.2 seconds in total, OnComplete slides this object up and makes the
 * part collider clickable. Dips below 0.7 shorter than 0.5 seconds do not reset the count.
 */
using UnityEngine;

public class Door032RotatePhone : MonoBehaviour {

	private Vector3 currentAcceleration = Vector3.zero;
	private GameManager gameManager;
	float timeToShake = 0.2f;

	private float elapsedTime = 0f;
	private float elapsedResetTime = 0f;
	public RoomController roomController;
	private bool isBusy;
	public Collider part;
	public Door032Tutorial tutorialController;

	void Start() {
		this.currentAcceleration = Input.acceleration;

		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		// The inspector value of roomController is replaced by the RoomController found on this
		// object or its parents.
		this.roomController = GetComponentInParent<RoomController>();
	}

	void Update() {
		// The room is matched against the fixed id 32, not roomController.roomID.
		if(this.gameManager.GetActiveRoomId() == 32 && !isBusy) {
			float angle = Vector3.Angle (this.currentAcceleration, Input.acceleration);

			if (this.currentAcceleration.Equals (Input.acceleration)) {
				angle = 0f;
			}

			// Tilt time adds up across short dips. For example, 0.15 seconds tilted, a 0.3-second
			// dip, then 0.1 seconds tilted gives 0.25, which passes 0.2 and completes.
			if (Input.acceleration.y >= 0.7f) {
				elapsedResetTime = 0f;
				elapsedTime += Time.deltaTime;

				if (elapsedTime > timeToShake) {
					OnComplete ();
				}
			}
			else {
				// A dip longer than 0.5 seconds clears both timers, so the tilt must start again.
				elapsedResetTime += Time.deltaTime;

				if (elapsedResetTime > 0.5f) {
					elapsedTime = 0f;
					elapsedResetTime = 0f;
				}
			}
		}
	}

	void OnComplete()
	{
		// isBusy and enabled = false stop Update at once, so OnComplete runs a single time.
		TutorialManager.Instance.Reset ();
		this.isBusy = true;
		this.enabled = false;

		this.roomController.tutorialAnimator.SetInteger ("State", 0);
		GetComponent<Collider> ().enabled = false;
		AudioSource.PlayClipAtPoint(this.gameManager.sndPushToInventory, Camera.main.transform.position);

		LeanTween.moveLocalY (this.gameObject, 2.2f, 0.5f).setOnComplete (()=> {
			AudioSource.PlayClipAtPoint(this.gameManager.sndTick, Camera.main.transform.position);

			this.part.enabled = true;
			tutorialController.Tutorial();
		});
	}
}
