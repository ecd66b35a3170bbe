/*
 * A decor panel dragged sideways to uncover a mosaic part. Each drag keeps y and z and stops local
 * x at rightBorder. Passing below leftBorder ends the drag and disables this collider, then tweens
 * the panel to moveTo and makes the part clickable. ButtonDown subscribes the per-frame update and
 * records the grab offset, as in the other drag controls.
 */
using UnityEngine;

public class Door032SlideDecor : tk2dUIBaseItemControl {

	private bool isBtnActive = false;
	public tk2dUIManager uiManager;
	Vector3 offset = Vector3.zero;
	private GameManager gameManager;
	public RoomController controller;
	public GameObject part;
	public float leftBorder;
	public float rightBorder;
	public float moveTo;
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
		// Only the touch's x is used, so the panel moves along one horizontal line.
		Vector3 newPos = CalculateNewPos();
		newPos.y = this.transform.position.y;
		newPos.z = this.transform.position.z;

		this.transform.position = newPos;

		// The borders are local positions. For example, with rightBorder 2, a drag to local x 2.5
		// sets x to 2.
		if(this.transform.localPosition.x > rightBorder) {
			this.transform.localPosition = new Vector3(rightBorder, this.transform.localPosition.y, this.transform.localPosition.z);
		}
		else if(transform.localPosition.x < leftBorder) {
			// ButtonRelease unsubscribes this handler from inside its own callback, so the
			// left-border branch runs once.
			ButtonRelease ();
			this.controller.tutorialAnimator.SetInteger ("State", 0);
			GetComponent<Collider>().enabled = false;

			AudioSource.PlayClipAtPoint(this.gameManager.sndPushToInventory, Camera.main.transform.position);
			// The part's collider and the tutorial refresh wait until the 0.5-second move to
			// moveTo has finished.
			LeanTween.moveLocalX (this.gameObject, moveTo, 0.5f).setOnComplete(() => {
				part.GetComponent<Collider>().enabled = true;
				tutorialController.Tutorial();
			});

			this.enabled = false;
		}
	}

	Vector3 CalculateNewPos()
	{
		Vector2 touchPos = uiItem.Touch.position;

		Camera cam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
		Vector3 newPos = cam.ScreenToWorldPoint( new Vector3 (touchPos.x, touchPos.y, this.transform.position.z - cam.transform.position.z) );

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

		// The offset is zeroed first so CalculateNewPos returns the raw touch point; the stored
		// difference keeps the panel from jumping to the finger.
		offset = Vector3.zero;
		Vector3 newPos = CalculateNewPos();
		offset = transform.position - newPos;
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
