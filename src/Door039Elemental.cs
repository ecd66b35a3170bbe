/*
 * Runs the room 39 fight. Once the hero has used the hit button, Update starts a random strike
 * every 2 to 3.6 seconds while golemHealth stays above zero. Each strike lights one or two of the
 * three buttons, and Hit() then damages the hero unless usedBtn names a dodge. usedBtn is public
 * and cleared at each strike. Door039HitBtn lowers golemHealth through Hit(float). When
 * golemHealth reaches zero, Update runs a one-time exit that ends in OpenThisDoor, which saves
 * progress and disables the component.
 */
using UnityEngine;
using DG.Tweening;

public class Door039Elemental : MonoBehaviour {

	public tk2dSprite lifeLine;
	/// <summary>
	/// Strike pattern from 1 to 6. ElementalStrike picks it and Hit() reads it again to decide
	/// whether the dodge worked.
	/// </summary>
	private int switcher;
	public GameObject leftBtn;
	public GameObject frontBtn;
	public GameObject rightBtn;
	public GameObject goblin;
	public GameObject hpPatch;
	public RoomController controller;

	private GameManager gameManager;

	/// <summary>
	/// Cleared at each strike start. 0 means no button was chosen before the strike landed, and
	/// that always counts as a hit on the hero.
	/// </summary>
	[HideInInspector]
	public int usedBtn = 0;
	private bool isDead = false;
	private bool isShowBeggar = false;
	/// <summary>
	/// True from the first tween of a strike until Hit() resolves it. Door039HitBtn reads it to
	/// keep hint state 4 away during a strike.
	/// </summary>
	[HideInInspector]
	public bool isHit = false;
	public Door039HitBtn heroController;
	public Animator goblinAnimator;
	/// <summary>
	/// Starts at 1 and sets the life bar's x scale directly. Each 0.18 hit from Door039HitBtn takes
	/// it through 0.82, 0.64, 0.46, 0.28, 0.10 and -0.08, so the sixth hit ends the fight.
	/// </summary>
	public float golemHealth = 1f;
	/// <summary>
	/// Counts down every frame, even outside room 39, so the first strike can fire right after the
	/// hero first uses the button.
	/// </summary>
	private float timer = 3f;
	private int elementalDamage = 2;

	private void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	private void ElementalStrike(){
		// Random.Range with int bounds excludes the upper bound, so switcher is 1 to 6. Cases 1 to
		// 3 light a single button and cases 4 to 6 light two.
		switcher = Random.Range (1, 7);
		// Clearing here stops a choice left over from the last strike from counting as a dodge for
		// this one.
		usedBtn = 0;
		switch (switcher) {
		// Each sequence, from first move to the scale reset in Hit(), lasts at most about 1.9 s
		// (case 1: 0.1+0.1+0.3+1+0.1+0.3). That is below the 2 s minimum gap set in Update, so
		// strikes do not overlap.
		case 1:
			LeanTween.moveLocalX(gameObject,-0.5f,0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",2);
				LeanTween.alpha(leftBtn,1,0.1f).setOnComplete(()=> {
				LeanTween.scale(gameObject,new Vector3(0.8f,0.8f,1),0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
					Invoke("Hit",1f);
					});
				});
			});
			break;
		case 2:
			LeanTween.scale(gameObject,new Vector3(0.8f,0.8f,1),0.3f).setOnComplete(()=> {
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",3);
				LeanTween.alpha(frontBtn,1,0.1f).setOnComplete(()=> {
					Invoke("Hit",0.8f);
				});
			});
			break;
		case 3:
			LeanTween.moveLocalX(gameObject,0.5f,0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",2);
				LeanTween.alpha(rightBtn,1,0.1f).setOnComplete(()=> {
					LeanTween.scale(gameObject,new Vector3(0.8f,0.8f,1),0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
						Invoke("Hit",1f);
					});
				});
			});
			break;
		// In the two-button patterns, the only usedBtn value that avoids damage is the one whose
		// button stays dark. Hit() checks this as != 1, != 3 and != 2 for cases 4, 5 and 6.
		case 4:
			LeanTween.moveLocalX(gameObject,0.5f,0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",1);
				LeanTween.moveLocalX(gameObject,0,0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				LeanTween.scale(gameObject,new Vector3(0.8f,0.8f,1),0.3f).setOnComplete(()=> {
					LeanTween.alpha(frontBtn,1,0.1f);
					LeanTween.alpha(rightBtn,1,0.1f).setOnComplete(()=> {
						Invoke("Hit",0.6f);
					});
				});
				});
			});
			break;
		case 5:
			LeanTween.moveLocalX(gameObject,-0.5f,0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",3);
				LeanTween.moveLocalX(gameObject,0,0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				LeanTween.scale(gameObject,new Vector3(0.8f,0.8f,1),0.3f).setOnComplete(()=> {
					LeanTween.alpha(frontBtn,1,0.1f);
				    LeanTween.alpha(leftBtn,1,0.1f).setOnComplete(()=> {
						Invoke("Hit",0.6f);
							});
						});
					});
			});
			break;
		case 6:
			LeanTween.moveLocalX(gameObject,-0.5f,0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",2);
				LeanTween.moveLocalX(gameObject,0.5f,0.4f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>{
				LeanTween.moveLocalX(gameObject,0,0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=> {
						LeanTween.scale(gameObject,new Vector3(0.8f,0.8f,1),0.3f).setOnComplete(()=> {
						LeanTween.alpha(rightBtn,1,0.1f);
						LeanTween.alpha(leftBtn,1,0.1f).setOnComplete(()=> {
							Invoke("Hit",0.1f);
						});
					});
				});
				});
			});
			break;
		}
	}

	/// <summary>
	/// Reached through Invoke once a strike's tweens finish. The lunge to y -2 and scale 2 is the
	/// blow, and the outcome is decided when that scale tween completes.
	/// </summary>
	private void Hit(){
		goblinAnimator.SetTrigger ("Hit");
		LeanTween.moveLocalY (gameObject,-2,0.1f);
		LeanTween.scale (gameObject, new Vector3 (2, 2, 1), 0.1f).setEase (LeanTweenType.easeInExpo).setOnComplete (() => {
			if(!isDead){
				// In cases 1 to 3 the hero is hurt when usedBtn equals the lit button's number.
				// Any other nonzero choice falls to the final else and plays the dodge sound.
				// Example: switcher 1 with usedBtn 2 matches no branch, so it is a dodge.
				if(usedBtn != 0){
					if (switcher == 1 && usedBtn == 1) {
						heroController.ElementalHit(elementalDamage);
					}else if(switcher == 2 && usedBtn == 2){
						heroController.ElementalHit(elementalDamage);
						}else if(switcher == 3 && usedBtn == 3){
							heroController.ElementalHit(elementalDamage);
						}else if(switcher == 4 && usedBtn != 1){
							heroController.ElementalHit(elementalDamage);
						}else if(switcher == 5 && usedBtn != 3){
							heroController.ElementalHit(elementalDamage);
						}else if(switcher == 6 && usedBtn != 2){
							heroController.ElementalHit(elementalDamage);
						}else{
							AudioSource.PlayClipAtPoint(gameManager.sndShowStake,Camera.main.transform.position);
						}
				}else{
					heroController.ElementalHit(elementalDamage);
				}
				// Bumps the room controller's object up 0.1 and back as a shake on every resolved
				// strike.
				LeanTween.moveLocalY(controller.gameObject,controller.transform.localPosition.y+0.1f,0.05f).setOnComplete(()=> {
					LeanTween.moveLocalY(controller.gameObject,controller.transform.localPosition.y-0.1f,0.05f);
				});
				isHit = false;
			}
			// Runs even after death, so the golem still returns to its rest spot and the buttons
			// fade out.
			LeanTween.moveLocal(gameObject,new Vector2(-0.09f,-0.269f),0.3f).setEase (LeanTweenType.easeInExpo);
			LeanTween.scale (gameObject, new Vector3 (1, 1, 1), 0.3f).setEase (LeanTweenType.easeInExpo).setOnComplete (() => {
				goblinAnimator.SetTrigger ("Default");
				LeanTween.alpha(leftBtn,0,0.1f);
				LeanTween.alpha(frontBtn,0,0.1f);
				LeanTween.alpha(rightBtn,0,0.1f);
			});
		});
	}

	/// <summary>
	/// Ignored once golemHealth is at or below zero, so no sound or bar change follows the killing
	/// blow.
	/// </summary>
	public void Hit(float damage){
		if (golemHealth > 0) {
			golemHealth -= damage;
			AudioSource.PlayClipAtPoint(gameManager.sndHit,Camera.main.transform.position);
			lifeLine.scale = new Vector3 (golemHealth,1,1);
		}
	}

	private void Update(){
		// On the first frame room 39 is active, the controller's Character is shown once.
		if (gameManager.GetActiveRoomId () == 39) {
			if (!isShowBeggar) {
				isShowBeggar = true;
				controller.GetComponent<Character> ().ShowCharacter ();
			}
			// heroController.isUsed turns true on the first hit button click, so no strike starts
			// before the player has attacked.
			if (heroController.isUsed && timer <= 0 && golemHealth > 0) {
				timer = Random.Range (2f,3.6f);
				ElementalStrike ();
			} else if (golemHealth <= 0 && !isDead) {
				isDead = true;
				leftBtn.GetComponent<Collider> ().enabled = false;
				frontBtn.GetComponent<Collider> ().enabled = false;
				rightBtn.GetComponent<Collider> ().enabled = false;
				lifeLine.gameObject.SetActive (false);
				LeanTween.alpha (goblin, 0, 1f);
				LeanTween.alpha (hpPatch, 0, 1f);
				LeanTween.moveLocalX (heroController.gameObject, -4, 1f);
				LeanTween.moveLocalX (heroController.life, 4, 1f).setOnComplete (() => {
					OpenThisDoor ();
				});
			}
		}
		timer -= Time.deltaTime;
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		// Progress only moves forward: a stored LastOpenedRoomID above 40 is kept, while
		// Room040State is always set to 1.
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 40) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 40);
		}
		PlayerPrefs.SetInt ("Room040State", 1);
		PlayerPrefs.Save ();
		// Disabling the component stops Update, so no further strikes or exits run.
		enabled = false;
	}
}
