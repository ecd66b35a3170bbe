/*
 * Drops the breaker in room 76 when the device is shaken hard enough, then makes it clickable.
 */
using UnityEngine;

public class Door076ShakePhone : MonoBehaviour {

	private GameManager gameManager;

	public bool IsUsed {get; set;}
	
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	private void DropBreaker()
	{
		IsUsed = true;
		LeanTween.moveLocalX (gameObject, -1.9f, 0.3f).setOnComplete (() => {
			AudioSource.PlayClipAtPoint (gameManager.sndBeep, Camera.main.transform.position);
			GetComponent<Collider>().enabled = true;
		});
		enabled = false;
	}
	
	void Update () {
		if (gameManager.GetActiveRoomId () == 76 && !IsUsed) {
			double shake = 2;
			Vector3 dir = Input.acceleration;
			// Length of Input.acceleration, which Unity reports in g. A device at rest reads about
			// 1, so a jolt of 2 g is needed.
			float sqrMagnitude = dir.x * dir.x + dir.y * dir.y + dir.z * dir.z;
			float magnitude = Mathf.Sqrt (sqrMagnitude);
			if (magnitude >= shake) {
				DropBreaker();
			}
		}
	}
}
