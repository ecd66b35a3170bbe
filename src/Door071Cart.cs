/*
 * A tilt-driven cart that runs once the key's collider is disabled. Device x acceleration pushes
 * its rigidbody, with speed capped at 3. Ramming rockThree while moving left faster than 0.5 and
 * within 1.42 fades rockOne, then rockTwo. The third hit shows the ruined rocks, removes
 * rockThree, enables the key's collider and rolls the cart to x 3. The enabled key collider then
 * stops all of this logic.
 */
using UnityEngine;

public class Door071Cart : MonoBehaviour {
	private GameManager gameManager;
	public RoomController controller;
	public GameObject rockOne;
	public GameObject rockTwo;
	public GameObject rockThree;
	public GameObject ruinedRocks;
	public GameObject key;
	public GameObject frontWheel;
	public GameObject backWheel;
	private int switcher;
	private bool isPlay;
	float maxSpeed = 3f;

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void Update () {
		if(gameManager.GetActiveRoomId() == 71) {
			if(key != null && !key.GetComponent<Collider>().enabled) {
				Vector3 accel = new Vector3(Input.acceleration.x * 0.5f, 0, 0);
				GetComponent<Rigidbody>().AddForce(accel, ForceMode.Impulse);
				if (GetComponent<Rigidbody>().velocity.magnitude > maxSpeed) {
					GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
				}
				
				// isPlay blocks new hits until the current fade ends. Case 2 never clears it and
				// never advances switcher, so no hit counts after the third.
				if(GetComponent<Rigidbody>().velocity.x < -0.5f && Vector2.Distance(transform.localPosition, rockThree.transform.localPosition) < 1.42f && !isPlay) {
					isPlay = true;
					AudioSource.PlayClipAtPoint(gameManager.sndBlow, Camera.main.transform.position);
					switch(switcher) {
						case 0:
							LeanTween.alpha(rockOne, 0f, 0.5f).setOnComplete(() => {
								isPlay = false;
							});
							switcher++;
							break;
						case 1:
							LeanTween.alpha(rockTwo, 0f, 0.5f).setOnComplete(() => {
								isPlay = false;
							});
							switcher++;
							break;
						case 2:
							LeanTween.alpha(ruinedRocks, 1f, 0.4f);
							LeanTween.alpha(rockThree, 0f, 0.5f).setOnComplete(() => {
								key.GetComponent<Collider>().enabled = true;
							});
							rockThree.GetComponent<Collider>().enabled = false;
							LeanTween.moveLocalX(gameObject, 3f, 1f);
							break;
					}
				}

				// Subtracts x velocity from the front wheel's angle every frame, and the back
				// wheel copies it; at velocity 2 both wheels turn 2 degrees per frame.
				float z = frontWheel.transform.localEulerAngles.z;
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				Vector3 euler = new Vector3(0f, 0f, z - velocity.x);
				frontWheel.transform.localEulerAngles = euler;
				backWheel.transform.localEulerAngles = euler;
			}
		}
	}
}
