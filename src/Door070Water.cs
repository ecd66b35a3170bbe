/*
 * Animates a water drop that the held flask can catch. Update starts the first drop after a random
 * 0.1 to 6.5 s. Each drop falls to local y -2.8 over 1 s, then turns invisible, resets and
 * schedules Repeat 1.5 to 6 s later. A catch bumps the flask's count, cancels the fall and also
 * schedules Repeat. Repeat drops again only while the flask's PickedItem is Backed, so drops stop
 * once the flask is picked up.
 */
using UnityEngine;

public class Door070Water : MonoBehaviour {
	private Vector3 startPos;
	public Door070Flack flack;
	private bool used;
	private bool isStart;
	private GameManager gameManager;

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		startPos = transform.localPosition;
	}

	public void MoveWaterDrop() {
		used = false;
		GetComponent<tk2dSprite>().color = new Color(0, 0.6f, 1f, 0.75f); 
		LeanTween.moveLocalY(gameObject, -2.8f, 1f).setOnComplete(() => {
			AudioSource.PlayClipAtPoint(gameManager.sndWater, Camera.main.transform.position);
			GetComponent<tk2dSprite>().color = new Color(0, 0.6f, 1f, 0f); 
			transform.localPosition = startPos;
			float time = Random.Range(1.5f, 6f);
			Invoke("Repeat", time);
		});
	}

	void Repeat() {
		if(flack != null) {
			if(flack.GetComponent<PickedItem>().currentState == PickUpState.Backed) {
				MoveWaterDrop();
			}
		}
	}

	void Update () {
		if(gameManager.GetActiveRoomId() == 70) {
			if(!isStart) {
				isStart = true;
				float time = Random.Range(0.1f, 6.5f);
				Invoke("MoveWaterDrop", time);
			}

			// A catch needs the flask held and within 0.2. used stops one drop counting on several
			// frames while it overlaps the flask.
			if(flack.isActive && Vector2.Distance(transform.localPosition, flack.transform.localPosition) < 0.2f && !used) {
				AudioSource.PlayClipAtPoint(gameManager.sndBeep, Camera.main.transform.position);
				used = true;
				flack.count++;
				LeanTween.cancel(gameObject);
				GetComponent<tk2dSprite>().color = new Color(0, 0.6f, 1f, 0f); 
				transform.localPosition = startPos;
				float time = Random.Range(1.5f, 6f);
				Invoke("Repeat", time);
			}
		}
	}
}
