/*
 * Room-76 mirror: the brush cleans it by scrubbing, and the breaker shatters it to free the two
 * splinters. Update shows the stars once on entry, then while isUsed is set it drains a two-second
 * scrub timer that fades the dirt.
 */
using UnityEngine;
using System;

public class Door076Mirror : MonoBehaviour {

	public GameObject dirtMirror;
	public GameObject clearMirror;
	public GameObject splinter1;
	public GameObject splinter2;
	public TutorialStar starGlass;
	public TutorialStar starBrush;
	public TutorialStar starBreaker;
	public TutorialStar starTop;
	public TutorialStar starBottom;

	public RoomController controller;
	public PickedItem breaker;
	public PickedItem brush;
	
	private GameManager gameManager;
	private float timer = 2;
	private bool isUsed;
	private float timeToRepeatSound;
	private Vector3 mousePosition;
	private Vector3 prePos;

	private bool isActive = false;

	void Update () {

		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			starGlass.Show();
			starBrush.Show();
			starBreaker.Show();
			starTop.Show();
			starBottom.Show();
			// Subscribed only once, because isActive is set first.
			brush.OnPickup += () => {
				starBrush.Complete();
			};
			breaker.OnPickup += () => {
				starBreaker.Complete();
			};
		}

		if (isUsed) {
			if (timer > 0) {
				mousePosition = Input.mousePosition;
				mousePosition = Camera.main.ScreenToWorldPoint (mousePosition);
				// Only frames where the pointer's world position changed count, so holding still
				// does not clean; the dirt alpha is timer / 2, going from 1 to 0.
				if (mousePosition != prePos) {
					// timeToRepeatSound starts at 0, so the first movement plays the cleaning
					// sound at once, and after that at most every 0.7 s of movement.
					if (timeToRepeatSound <= 0) {
						timeToRepeatSound = 0.7f;
						AudioSource.PlayClipAtPoint (gameManager.sndCleaning, Camera.main.transform.position);
					}
					timer -= Time.deltaTime;
					timeToRepeatSound -= Time.deltaTime;
					dirtMirror.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, timer / 2);
				}
				prePos = mousePosition;
			} else {
				// When the timer runs out, scrubbing stops and the active item is consumed.
				OnRelease ();
				gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
			}
		}
	}

	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void OnDown()
	{
		if (gameManager.GetDoorState () == DoorStates.CLOSED) 
		{
			PickedItem picked = gameManager.GetInventoryController().GetActiveItem();
			if(picked != null)
			{
				if (picked.name.Equals ("Brush")) {
					// The brush only starts scrubbing; OnRelease ends it.
					isUsed = true;
				} else if (picked.name.Equals ("Breaker")) {
					gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
					GetComponent<Collider> ().enabled = false;
					LeanTween.alpha (clearMirror, 0, 0.3f);
					splinter1.GetComponent<Collider>().enabled = true;
					splinter2.GetComponent<Collider>().enabled = true;
					AudioSource.PlayClipAtPoint (gameManager.sndGlass, Camera.main.transform.position);
				}
			}
		}
	}

	public void OnRelease()
	{
		isUsed = false;
	}
}
