/*
 * Lets an item slide along its column and be dropped onto another cell to swap places. ButtonDown
 * subscribes UpdateBtnPosition to the UI manager's input update and records the grab offset.
 * ButtonRelease unsubscribes it; if the drop point is within 0.5 of a cell, it swaps this item
 * with that cell's item through the cells controller, snaps both into place and asks for a
 * combination check. isBtnActive stops the handler being added twice or left subscribed after
 * disable.
 */
using UnityEngine;

public class Door069Item : tk2dUIBaseItemControl {
	public tk2dUIManager uiManager;
	public Vector3 StartPos { get; set; }
	private bool isBtnActive;
	private GameManager gameManager;
	public RoomController controller;
	public Door069CellController cellsController;
	public TutorialStar star;

	private Vector3 offset = Vector3.zero;

	void Start() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		StartPos = transform.localPosition;
	}

	public void ReturnItemToStartPos() {
		transform.localPosition = StartPos;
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
		// Only y follows the touch; x and z keep their current values.
		pos.x = transform.position.x;
		pos.z = transform.position.z;
		transform.position = pos;
		
		// Clamps the uiItem's local y to the range -1.25 to 1.56, so a drag to 2.0 is held at
		// 1.56.
		if(uiItem.transform.localPosition.y < -1.25f) {
			uiItem.transform.localPosition = new Vector3(uiItem.transform.localPosition.x, -1.25f, uiItem.transform.localPosition.z);
		} else if(uiItem.transform.localPosition.y > 1.56f ) {
			uiItem.transform.localPosition = new Vector3(uiItem.transform.localPosition.x, 1.56f, uiItem.transform.localPosition.z);
		}
	}
	
	private Vector3 CalculateNewPos() {
		Vector2 touchPos = uiItem.Touch.position;
		Camera uiCamera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
		// The depth passed is the camera-to-item distance along z, so the unprojected touch lands
		// in the item's own plane.
		Vector3 pos = uiCamera.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, transform.position.z - uiCamera.transform.position.z));
		pos.z = transform.position.z;
		pos += offset;
		return pos;
	}
	
	public void ButtonDown() {
		if (!isBtnActive) {
			tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
		}

		star.Complete();
		isBtnActive = true;
		// The offset is cleared first so CalculateNewPos returns the raw touch point. Storing
		// position minus that point stops the item jumping to the finger; an item at y 1.0 grabbed
		// at y 0.8 gets offset 0.2.
		offset = Vector3.zero;
		Vector3 pos = CalculateNewPos();
		offset = transform.position - pos;
		
		AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		// Moves the item to z -1 so it sits in front of the others while dragged.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1);
	}
	
	public void ButtonRelease()	{
		if(isBtnActive)	{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		
		isBtnActive = false;
		
		AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		for (int i = 0; i < cellsController.cells.Length; i++) {
			if(Vector2.Distance(cellsController.cells[i].transform.localPosition, transform.localPosition) < 0.5f) {
				Door069Item item = cellsController.cells[i].item;
				// Read before either cell is rewritten. If the item is dropped on its own cell, i
				// equals savedPosition and both assignments leave it where it was.
				int savedPosition = cellsController.GetCellId(this);
				cellsController.cells[i].item = this;
				cellsController.cells[savedPosition].item = item;

				cellsController.cells[i].item.transform.localPosition = cellsController.cells[i].transform.localPosition;
				cellsController.cells[savedPosition].item.transform.localPosition = cellsController.cells[savedPosition].transform.localPosition;

				cellsController.CheckCombination();
				break;
			}
		}
	}
}
