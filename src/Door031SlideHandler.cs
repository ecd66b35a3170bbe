/*
 * A vertical slider knob dragged through tk2d UI events. ButtonDown subscribes UpdateBtnPosition
 * to the UI manager's per-frame input update and records the grab offset. Each drag update keeps x
 * and z and clamps local y between bottom and top. On release the knob snaps to the first point
 * within 0.8 units, and a point other than index 0 also moves linked knobs through its
 * Door031Point. MoveHandler tweens the knob to its point, then calls CheckHandlers.
 */
using UnityEngine;


[RequireComponent(typeof(tk2dUIItem))]
public class Door031SlideHandler : tk2dUIBaseItemControl {

	/// <summary>
	/// True while UpdateBtnPosition is subscribed; it guards against subscribing or unsubscribing
	/// twice.
	/// </summary>
	private bool isBtnActive = false;
	public tk2dUIManager uiManager;
	/// <summary>
	/// World-space distance from the touch point to the knob, set on ButtonDown and added to every
	/// later drag position.
	/// </summary>
	Vector3 offset = Vector3.zero;

	public RoomController controller;
	public float bottom;
	public float top;
	public Transform[] points;
	private GameManager gameManager;
	public Door031CheckHandlers handlersController;
	public TutorialStar star;
	private bool isActive;

	void Update() {
		if(this.gameManager.GetActiveRoomId() == controller.roomID && !isActive) {
			isActive = true;
			star.Show ();
		}
	}

	void Start() {
		this.gameManager = GameManager.Instance;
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

		// If the object is disabled mid-drag, the per-frame handler is removed here. The UI
		// manager is touched only when Instance__NoCreate is not null.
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
		// Only the y of the touch is used; x and z come from the knob itself, so it slides on a
		// vertical line.
		Vector3 newPos = CalculateNewPos();
		newPos.x = this.transform.position.x;
		newPos.z = this.transform.position.z;

		this.transform.position = newPos;

		// The clamp works in local space. For example, with bottom -1 and top 1, a drag to local y
		// 1.4 sets y to 1.
		if(this.transform.localPosition.y < bottom) {
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, bottom, this.transform.localPosition.z);
		}

		else if(transform.localPosition.y > top) {
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, top, this.transform.localPosition.z);
		}
	}

	Vector3 CalculateNewPos()
	{
		Vector2 touchPos = uiItem.Touch.position;

		Camera cam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
		// The depth is the distance from camera to knob along z, so ScreenToWorldPoint lands in
		// the knob's plane.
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

		// offset is zeroed first so newPos is the raw touch point. The stored offset stops the knob
		// jumping to the finger. For example, a knob at y 1.0 touched at y 1.3 gives an offset of
		// -0.3.
		offset = Vector3.zero;
		Vector3 newPos = CalculateNewPos();
		offset = transform.position - newPos;

		AudioSource.PlayClipAtPoint (this.gameManager.sndClick, Camera.main.transform.position);
		GetComponent<tk2dSprite> ().SetSprite ("Knob");
	}

	public void ButtonRelease()
	{
		if (isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		isBtnActive = false;

		AudioSource.PlayClipAtPoint (this.gameManager.sndClick, Camera.main.transform.position);

		// Points are tried in array order and the loop stops at the first one within 0.8 units, so
		// the lower index wins when two are in range. Dropping further away leaves the knob where
		// it was released.
		for(int i = 0; i < points.Length; i++) {
			if(Vector2.Distance (points [i].transform.position, this.transform.position) < 0.8f) {
				MoveHandler (i);

				// Point 0 moves only this knob; any other point also drives the linked knobs
				// through its Door031Point.
				if(i != 0) {
					points [i].GetComponent<Door031Point> ().Point ();
				}
				break;
			}
		}
	}

	public int GetPosition() {
		for(int i = 0; i < points.Length; i++) {
			// Unity's Vector3 == allows a tiny tolerance, so this matches only a knob that has
			// settled on a point. It returns -1 while dragging or between points.
			if(this.transform.position == points[i].transform.position) {
				return i;
			}
		}
		return -1;
	}

	public void MoveHandler(int position) {
		// The sprite is reset first, so a knob leaving the last point loses its active look.
		GetComponent<tk2dSprite> ().SetSprite ("Knob");

		LeanTween.moveY (this.gameObject, points [position].transform.position.y, 0.2f).setOnComplete(() => {
			// position + 1 == points.Length means the last point. For example, with 3 points only
			// index 2 sets "Knob_active".
			if(position + 1 == points.Length) {
				GetComponent<tk2dSprite> ().SetSprite ("Knob_active");
			}
			this.handlersController.CheckHandlers();
		});
	}
}
