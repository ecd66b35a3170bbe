/*
 * Runs the room-73 fight. Once the hero's button has been used, Update counts down a random 2 to
 * 3.6 second timer and calls ElementalStrike, which picks one of six attack patterns, tweens the
 * creature, lights one or two of the three buttons and schedules Hit. Hit lunges and compares
 * usedBtn with the chosen pattern to decide whether Door073HitBtn.ElementalHit damages the hero,
 * then returns the creature and hides the buttons. Door073HitBtn lowers health through Hit(int).
 * When health reaches zero, Update plays the exit sequence once and OpenThisDoor records progress.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class Door073Elemental : MonoBehaviour {

	public tk2dSprite lifeLine;

	/// <summary>
	/// Starts at 22 and is set back to 22 by Door073HitBtn when the hero loses; at 2 damage per
	/// player hit that is 11 hits.
	/// </summary>
	[HideInInspector] public int health = 22;
	/// <summary>
	/// Seconds until the next strike; the initial 1 puts the first strike about one second after
	/// the hero's first click.
	/// </summary>
	private float timer = 1;
	/// <summary>
	/// Attack pattern 1 to 6 chosen by ElementalStrike and read later by Hit to judge usedBtn.
	/// </summary>
	private int switcher;
	private int elementalDamage = 2;

	public GameObject leftBtn;
	public GameObject frontBtn;
	public GameObject rightBtn;
	public GameObject buttons;

	public RoomController controller;
	private GameManager gameManager;
	public Door073HitBtn heroController;

	/// <summary>
	/// Button the player pressed during the current strike; 0 means none, and ElementalStrike
	/// clears it before each strike.
	/// </summary>
	[HideInInspector] public int usedBtn;
	public GameObject[] elementalParts;
	private bool isDead = false;
	/// <summary>
	/// Set once a strike's first tween ends and cleared when Hit resolves it; Door073HitBtn does
	/// not show the ready hint while it is set.
	/// </summary>
	[HideInInspector]
	public bool isHit;

	public Animator mobAnimation;

	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
		
	void ElementalStrike()
	{
		// Random.Range with ints excludes the upper bound, so this yields 1 to 6, one per case
		// below.
		switcher = UnityEngine.Random.Range(1,7);
		usedBtn = 0;
		switch(switcher)
		{
		case 1://«лева€
			// Each case chains tweens through completion callbacks, so isHit, the tutorial state
			// and the lit buttons change only after the earlier motion ends; the last callback
			// schedules Hit by name after a delay.
			LeanTween.moveLocalX (gameObject, -0.5f, 0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
				{
					isHit = true;
					controller.tutorialAnimator.SetInteger("State",2);
					LeanTween.alpha(leftBtn, 1, 0.1f).setOnComplete(()=>
						{
							LeanTween.scale (gameObject, new Vector3 (0.8f, 0.8f, 1), 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
								{
									Invoke("Hit", 1f);
								});
						});
				});
			break;
		case 2://ѕередн€€
			LeanTween.scale (gameObject, new Vector3 (0.8f, 0.8f, 1), 0.3f).setOnComplete(()=>
				{
					isHit = true;
					controller.tutorialAnimator.SetInteger("State",3);
					LeanTween.alpha(frontBtn, 1, 0.1f).setOnComplete(()=>
						{
							Invoke("Hit", 0.8f);
						});
				});
			break;
		case 3://ѕрава€
			LeanTween.moveLocalX (gameObject, 0.5f, 0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
				{
					isHit = true;
					controller.tutorialAnimator.SetInteger("State",2);
					LeanTween.alpha(rightBtn, 1, 0.1f).setOnComplete(()=>
						{
							LeanTween.scale (gameObject, new Vector3 (0.8f, 0.8f, 1), 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
								{
									Invoke("Hit", 1f);
								});
						});
				});
			break;
		// Patterns 4 to 6 swing the creature before lighting two buttons, and leave a shorter
		// delay before Hit.
		case 4://ѕраваЦЌе левой€	
			LeanTween.moveLocalX (gameObject, 0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
			{
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",1);
				LeanTween.moveLocalX (gameObject, 0, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
				{
					LeanTween.scale (gameObject, new Vector3 (0.8f, 0.8f, 1), 0.3f).setOnComplete(()=>
					{
						LeanTween.alpha(frontBtn, 1, 0.1f);
						LeanTween.alpha(rightBtn, 1, 0.1f).setOnComplete(()=>
						{
							Invoke("Hit", 0.6f);
						});
					});
				});
			});
			break;
		case 5://Ћева€Ќе передн€€			
			LeanTween.moveLocalX (gameObject, -0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
			{
				isHit = true;
				controller.tutorialAnimator.SetInteger("State",3);
				LeanTween.moveLocalX (gameObject, 0, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
				{
					LeanTween.scale (gameObject, new Vector3 (0.8f, 0.8f, 1), 0.3f).setOnComplete(()=>
					{
						LeanTween.alpha(frontBtn, 1, 0.1f);
						LeanTween.alpha(leftBtn, 1, 0.1f).setOnComplete(()=>
						{
							Invoke("Hit", 0.6f);
						});
					});
				});
			});
			break;
		case 6://Ћева€јѕрава€
			LeanTween.moveLocalX (gameObject, -0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
			{
				isHit = true;	
				controller.tutorialAnimator.SetInteger("State",2);
				LeanTween.moveLocalX (gameObject, 0.5f, 0.4f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
				{
					LeanTween.moveLocalX (gameObject, 0, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
					{
						LeanTween.scale (gameObject, new Vector3 (0.8f, 0.8f, 1), 0.3f).setOnComplete(()=>
						{
							LeanTween.alpha(rightBtn, 1, 0.1f);
							LeanTween.alpha(leftBtn, 1, 0.1f).setOnComplete(()=>
							{
								Invoke("Hit", 0.1f);
							});
						});
					});
				});
			});
			break;
		}
	}

	private void Hit() {
		LeanTween.moveLocalY (gameObject, -2f, 0.1f);
		// The outcome is decided only when the 0.1 s lunge finishes, so a button press during the
		// lunge still counts.
		LeanTween.scale (gameObject, new Vector3 (2, 2, 1), 0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>{
			if(!isDead)
			{
				// With no button pressed the hero is always hit. Otherwise patterns 1 to 3 hurt
				// the hero only when usedBtn equals the pattern number, and patterns 4, 5 and 6
				// hurt unless usedBtn is 1, 3 and 2 respectively; any other press plays the stake
				// sound. Example: pattern 5 with usedBtn 3 plays the sound, while usedBtn 1 deals
				// 2 damage.
				if(usedBtn != 0)
				{
					if(switcher == 1 && usedBtn == 1)
					{
						heroController.ElementalHit(elementalDamage);
					}
					else if(switcher == 2 && usedBtn == 2)
					{
						heroController.ElementalHit(elementalDamage);
					}
					else if(switcher == 3 && usedBtn == 3)
					{
						heroController.ElementalHit(elementalDamage);
					}
					else if(switcher == 4 && usedBtn != 1)
					{
						heroController.ElementalHit(elementalDamage);
					}
					else if(switcher == 5 && usedBtn != 3)
					{
						heroController.ElementalHit(elementalDamage);
					}
					else if(switcher == 6 && usedBtn != 2)
					{
						heroController.ElementalHit(elementalDamage);
					}
					else
					{
						AudioSource.PlayClipAtPoint(gameManager.sndShowStake, Camera.main.transform.position);
					}
				}
				else
				{
					heroController.ElementalHit(elementalDamage);
				}
				// Bumps the room up 0.1. The second tween reads the position after the first has
				// finished, so the room returns to where it started.
				LeanTween.moveLocalY (controller.gameObject, controller.transform.localPosition.y + 0.1f, 0.05f).setOnComplete(()=>
				{
					LeanTween.moveLocalY (controller.gameObject, controller.transform.localPosition.y - 0.1f, 0.05f);
				});
				isHit = false;
			}
			// Runs after death too, so the creature returns to its rest pose and the buttons fade
			// out.
			LeanTween.moveLocal (gameObject, new Vector2 (0, -0.75f), 0.3f).setEase(LeanTweenType.easeInExpo);
			LeanTween.scale (gameObject, new Vector3 (1, 1, 1), 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>
			{
				LeanTween.alpha(leftBtn, 0, 0.1f);
				LeanTween.alpha(frontBtn, 0, 0.1f);
				LeanTween.alpha(rightBtn, 0, 0.1f);
			});
		});
	}

	/// <summary>
	/// Called by Door073HitBtn. It is ignored once health is 0 or below, and the life bar's y scale
	/// is set straight to the remaining health.
	/// </summary>
	public void  Hit (int damage) 
	{
		if (health > 0) 
		{
			health -= damage;
			AudioSource.PlayClipAtPoint (gameManager.sndHit, Camera.main.transform.position);
			lifeLine.scale = new Vector3(1, 
				health, 1);		
		}
	}
		

	// Update is called once per frame
	void Update () {
		if (heroController.isUsed) 
		{
			if (gameManager.GetActiveRoomId () == 73) 
			{
				// Strikes continue only while health is positive; isDead lets the death branch
				// below run once.
				if (timer <= 0 && health > 0) {
					timer = UnityEngine.Random.Range (2f, 3.6f);
					ElementalStrike ();
				} 
				else if(health <= 0 && !isDead)
				{
					controller.tutorialAnimator.SetInteger("State",0);
					isDead = true;
					// Turning off the button colliders stops input during the exit animation.
					leftBtn.GetComponent<Collider> ().enabled = false;
					frontBtn.GetComponent<Collider> ().enabled = false;
					rightBtn.GetComponent<Collider> ().enabled = false;
					foreach (GameObject part in elementalParts) 
					{
						// The lambda captures each part from the foreach, so each part is
						// deactivated after its own fade.
						LeanTween.alpha(part, 0, 0.5f).setOnComplete(()=>
							{
								part.SetActive(false);
							});
					}
					LeanTween.moveLocalX (heroController.gameObject, -4, 1f);
					LeanTween.moveLocalY (buttons, -5, 1f);
					// The door opens only after this 1 s slide finishes.
					LeanTween.moveLocalX (heroController.life, 4, 1f).setOnComplete(()=>
						{
							OpenThisDoor ();
						});
				}
			}
			// The countdown runs whenever the hero has clicked, even outside room 73, so a strike
			// can fire on the first frame back in the room.
			timer -= Time.deltaTime;
		}
	}

	void OpenThisDoor()
	{
		controller.OpenDoor ();
		// Raises the saved progress to room 74 but never lowers a higher value; disabling the
		// component stops Update.
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 74) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 74);
		}
		PlayerPrefs.SetInt ("Room074State",1);
		PlayerPrefs.Save ();
		enabled = false;
	}

}
