/*
 * A curtain opened by dragging, which changes its x scale instead of its position. CalculateNewPos
 * negates the world touch point, so moving the finger right shrinks the scale by the same amount.
 * The scale is capped at 1. Once it falls below 0.8 the drag ends and the curtain tweens to 0.5,
 * then the hidden part becomes clickable.
 */
using UnityEngine;

public class Door032Curtain : tk2dUIBaseItemControl {

	private bool isBtnActive = false;
	public tk2dUIManager uiManager;
	Vector3 offset = Vector3.zero;
	private GameManager gameManager;
	public RoomController controller;
	public GameObject part;
	public Door032Tutorial tutorialController;

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}

	void OnDisable() {
		if (uiItem)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}

		if (isBtnActive)
		{
			if (tk2dUIManager.Instance__NoCreate != null)
			{
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			}
			isBtnActive = false;
		}
	}

	// Drag
	void UpdateBtnPosition()
	{
		// The drag value goes into localScale; y and z are kept from the current scale.
		Vector3 newPos = CalculateNewPos();
		newPos.y = this.transform.localScale.y;
		newPos.z = this.transform.localScale.z;

		this.transform.localScale = newPos;

		// Over 1 the scale is clamped to (1, 1, z). For example, a start at 1 with the finger
		// moved right by 0.25 gives 0.75, which passes below 0.8 and opens the curtain.
		if(this.transform.localScale.x > 1f) {
			this.transform.localScale = new Vector3 (1f, 1f, newPos.z);
		}
		else if(this.transform.localScale.x < 0.8f) {
			// ButtonRelease unsubscribes this handler from inside its own callback, so no further
			// drag updates arrive.
			ButtonRelease ();

			LeanTween.scaleX (this.gameObject, 0.5f, 0.5f);
			this.controller.tutorialAnimator.SetInteger ("State", 0);
			AudioSource.PlayClipAtPoint(this.gameManager.sndShowStake, Camera.main.transform.position);
			GetComponent<Collider>().enabled = false;

			this.part.GetComponent<Collider>().enabled = true;
			tutorialController.Tutorial();
			this.enabled = false;
		}
	}

	Vector3 CalculateNewPos()
	{
		Vector2 touchPos = uiItem.Touch.position;

		Camera cam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
		// The minus sign flips the touch direction; this is what makes a rightward drag reduce the
		// scale.
		Vector3 newPos = -cam.ScreenToWorldPoint( new Vector3 (touchPos.x, touchPos.y, this.transform.position.z - cam.transform.position.z) );

		newPos.z = this.transform.position.z;
		newPos += offset;

		return newPos;
	}

	public void ButtonDown()
	{
		if (!isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
		}
		isBtnActive = true;

		offset = Vector3.zero;
		Vector3 newPos = CalculateNewPos();
		// The offset is taken against localScale, so the first drag frame reproduces the current
		// scale.
		offset = transform.localScale - newPos;
	}

	public void ButtonRelease()
	{
		if (isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		isBtnActive = false;
	}
}
