/*
 * Player side of the room-73 fight. ClickHitBtn damages the elemental, starts its attacks by
 * setting isUsed, and locks the button for about three seconds, while ElementalHit takes 2 damage
 * per successful strike and flashes the screen. Update shows the tutorial star on first entry.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class Door073HitBtn : MonoBehaviour {

	[HideInInspector] public int health = 22;
	private int damage = 2;

	public Door073Elemental elementalController;
	public GameObject notReady;
	public GameObject life;

	public tk2dSprite heroLifeLine;
	public GameObject[] grands;

	public RoomController controller;
	public bool isUsed;

	public  TutorialStar star;
	private GameManager gameManager;
	private bool isActive = false;

	void Update() {

		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			star.Show();
		}

		// Losing restores both fighters and both bars to 22, so the fight starts over.
		if (health <= 0) 
		{
			health = 22;
			heroLifeLine.scale = new Vector3 (1, 
				health, 1);
			elementalController.health = 22;
			elementalController.lifeLine.scale = new Vector3(1, 
				elementalController.health, 1);
		}
		else if(health > 0 && !elementalController.isHit && this.GetComponent<Collider>().enabled) {
			// Hint state 4 shows only while the button is clickable and no strike is in progress.
			controller.tutorialAnimator.SetInteger("State",4);
		}
	}
	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickHitBtn() 
	{
		if (!isUsed) 
		{
			isUsed = true;
			star.Complete();
		}
		// The collider stays off until ReadyHit, 3 s plus a 0.2 s fade later, and stays off once
		// the elemental is dead.
		this.GetComponent<Collider> ().enabled = false;
		LeanTween.alpha(notReady, 1, 0.2f);
		elementalController.Hit (damage);
		Invoke("ReadyHit", 3f);
	}

	private void ReadyHit()
	{
		if (elementalController.health > 0) 
		{
			LeanTween.alpha (notReady, 0, 0.2f).setOnComplete(()=>
				{
					this.GetComponent<Collider> ().enabled = true;
					if(!elementalController.isHit)
					{
						controller.tutorialAnimator.SetInteger("State",4);
					}
				});
		}
	}

	public void  ElementalHit (int damage) 
	{
		if (health > 0) {
			AudioSource.PlayClipAtPoint (gameManager.sndBlow, Camera.main.transform.position);
			HitEffect ();
			health -= damage;
			heroLifeLine.scale = new Vector3(1, 
				health, 1);		
		}
	}

	/// <summary>
	/// Needs at least four entries in grands; each flashes to 0.4 alpha, then fades over 0.5 s.
	/// </summary>
	private void HitEffect()
	{
		LeanTween.alpha (grands [0], 0.4f, 0.2f).setOnComplete (() => {
			LeanTween.alpha (grands [0], 0, 0.5f);
		});
		LeanTween.alpha (grands [1], 0.4f, 0.2f).setOnComplete (() => {
			LeanTween.alpha (grands [1], 0, 0.5f);
		});
		LeanTween.alpha (grands [2], 0.4f, 0.2f).setOnComplete (() => {
			LeanTween.alpha (grands [2], 0, 0.5f);
		});
		LeanTween.alpha (grands [3], 0.4f, 0.2f).setOnComplete (() => {
			LeanTween.alpha (grands [3], 0, 0.5f);
		});
	}
}
