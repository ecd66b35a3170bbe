/*
 * Makes a flask freely draggable. While it is held, isActive lets the water drops add catches to
 * count. If count exceeds 2 during a drag, the flask stops its tweens, enables PickedItem,
 * disables itself and clicks PickedItem 0.1 s later so it is picked up. A release with fewer than
 * 3 catches tweens it back to its start position and a rotation of 0. Its star shows on the first
 * Update in which the room is active.
 */
using UnityEngine;

public class Door070Flack : tk2dUIBaseItemControl {
	public tk2dUIManager uiManager;
	public RoomController controller;
	private Vector3 StartPos { get; set; }
	[HideInInspector]
	public bool isActive;
	public int count;
	public TutorialStar starWater;
	private bool isBtnActive;
	private bool isStarShown;
	private bool isUsed;

	private GameManager gameManager;

	private Vector3 offset = Vector3.zero;

	void Update() {
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isStarShown) {
			isStarShown = true;
			starWater.Show();
		}
	}

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		StartPos = transform.localPosition;
	}

	new void OnEnable() {
		if (uiItem) {
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}

	new void OnDisable() {
		if (uiItem) {
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
		
		if (isBtnActive) {
			//disable position sync
			if (tk2dUIManager.Instance__NoCreate != null ) {
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			}
			
			isBtnActive = false;
		}
	}
	
	void UpdateBtnPosition() {
		Vector3 pos = CalculateNewPos();
		pos.z = transform.position.z;
		transform.position = pos;
		
		// isUsed makes the hand-off run once, on the drag frame after the third catch (count 3).
		if(count > 2 && !isUsed) {
			isUsed = true;
			isActive = false;
			LeanTween.cancel(gameObject);
			GetComponent<PickedItem>().enabled = true;
			// Scheduled through Invoke just before this component disables itself; Invoke still
			// fires on a disabled MonoBehaviour.
			Invoke("Delay", 0.1f);
			this.enabled = false;
		}
	}

	void Delay() {
		GetComponent<PickedItem>().Click();
	}
	
	private Vector3 CalculateNewPos() {
		Vector2 touchPos = uiItem.Touch.position;
		Camera uiCamera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
		Vector3 pos = uiCamera.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, transform.position.z - uiCamera.transform.position.z));
		pos.z = transform.position.z;
		pos += offset;
		return pos;
	}
	
	public new void ButtonDown() {
		if (!isBtnActive) {
			tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
		}

		starWater.Complete();
		isBtnActive = true;
		offset = Vector3.zero;
		Vector3 pos = CalculateNewPos();
		offset = transform.position - pos;
		
		AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		// Tilts the flask while it is held; the rotateZ tween on release turns it back to 0.
		transform.rotation = new Quaternion(0, 0, -27, 90);
		isActive = true;
	}
	
	public void ButtonRelease() {
		if(isBtnActive)	{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		
		isBtnActive = false;

		if(count < 3) {
			// The collider stays off during the return tween, so the flask can't be grabbed
			// mid-flight.
			GetComponent<Collider>().enabled = false;
			AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
			LeanTween.moveLocal(gameObject, StartPos, 0.5f).setOnComplete(() => {
				GetComponent<Collider>().enabled = true;
			});
			LeanTween.rotateZ(gameObject, 0, 0.5f);
			isActive = false;
		}
	}
}
