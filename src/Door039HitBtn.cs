/*
 * Hero's attack button and health for room 39. A click deals 0.18 to the golem and locks the
 * button for 2 s behind notReady. The first click sets isUsed, which lets Door039Elemental start
 * striking. Strikes call ElementalHit, and when hero health runs out Update restores both sides to
 * full.
 */
using UnityEngine;
using DG.Tweening;

public class Door039HitBtn : MonoBehaviour {

	public Door039Elemental elementalController;
	public GameObject notReady;
	public GameObject[] grands;
	public GameObject life;
	public tk2dSprite heroLifeLine;
	/// <summary>
	/// At 2 per strike, 22 health lasts eleven hits before the fight restarts.
	/// </summary>
	[HideInInspector]
	public int health = 22;
	private float damage = 0.18f;
	public RoomController controller;
	public bool isUsed = false;
	public TutorialStar star;
	private GameManager gameManager;
	private bool isActive = false;

	void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void ClickHitBtn(){
		if (!isUsed) {
			isUsed = true;
			star.Complete ();
		}
		// The collider stays off until ReadyHit, so the button takes at most one click every 2 s.
		GetComponent<Collider>().enabled = false;
		LeanTween.alpha (notReady, 1, 0.2f);
		elementalController.Hit (damage);
		Invoke("ReadyHit",2f);
	}

	private void ReadyHit(){
		// Once the golem is dead, the button stays locked and its overlay stays up.
		if(elementalController.golemHealth > 0){
			LeanTween.alpha (notReady, 0, 0.2f).setOnComplete (() => {
				GetComponent<Collider> ().enabled = true;
				if (!elementalController.isHit) {
					controller.tutorialAnimator.SetInteger ("State", 4);
				}
			});
		}
	}

	public void ElementalHit(int damage){
		if (health > 0) {
			AudioSource.PlayClipAtPoint (gameManager.sndBlow, Camera.main.transform.position);
			HitEffect ();
			health -= damage;
			heroLifeLine.scale = new Vector3 (1, health, 1);
		}
	}

	void Update(){
		if (gameManager.GetActiveRoomId ().Equals (controller.roomID) && !isActive) {
			isActive = true;
			star.Show();
		}
		// Hero defeat restarts the fight instead of ending it: both health values return to their
		// start values.
		if (health <= 0) {
			health = 22;
			heroLifeLine.scale = new Vector3(1,health,1);
			elementalController.golemHealth = 1f;
			elementalController.lifeLine.scale = new Vector3(elementalController.golemHealth,1,1);
		} else if (health > 0 && !elementalController.isHit && GetComponent<Collider>().enabled) {
			controller.tutorialAnimator.SetInteger("State",4);
		}
	}

	/// <summary>
	/// Flashes four objects, so grands needs at least four entries.
	/// </summary>
	private void HitEffect(){
		LeanTween.alpha(grands[0],0.4f,0.2f).setOnComplete(()=> {
			LeanTween.alpha(grands[0],0,0.5f);
		});
		LeanTween.alpha(grands[1],0.4f,0.2f).setOnComplete(()=> {
			LeanTween.alpha(grands[1],0,0.5f);
		});
		LeanTween.alpha(grands[2],0.4f,0.2f).setOnComplete(()=> {
			LeanTween.alpha(grands[2],0,0.5f);
		});
		LeanTween.alpha(grands[3],0.4f,0.2f).setOnComplete(()=> {
			LeanTween.alpha(grands[3],0,0.5f);
		});
	}
}
