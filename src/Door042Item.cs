/*
 * Lets the player drag a weight onto one of two scales. Pressing subscribes a per-input update
 * that keeps the object under the touch. Releasing drops it onto a scale whose centre is within
 * one unit, or tweens it back to where it started. Either way the weight controller then re-checks
 * the balance. The scales hold the slot state, and this item keeps only its onScales flag.
 */
using UnityEngine;

public class Door042Item : tk2dUIBaseItemControl
{
	public tk2dUIManager uiManager;
	
	public RoomController controller;
	public Door042Scale leftScale;
	public Door042Scale rightScale;
	/// <summary>
	/// Door042Scale.GetScaleWeight adds this to its pan's total.
	/// </summary>
	public int weightItem;
	public Door042WeightController weightController;
	/// <summary>
	/// Door042Scale sets and clears this as the item enters or leaves a slot, and the weight
	/// controller needs it true on six items to open.
	/// </summary>
	public bool onScales = false;
	public TutorialStar star;
	
	private bool isBtnActive;
	private GameManager gameManager;
	private Vector3 startPos;
	
	void Start()
	{
		gameManager = GameManager.Instance;
		startPos = transform.localPosition;
	}	
	
	void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}
		
	void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
		
		if (isBtnActive)
		{
			if (tk2dUIManager.Instance__NoCreate != null) {
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			}
			isBtnActive = false;
		}
	}
	
	private Vector3 offset = Vector3.zero;
	
	private void UpdateBtnPosition()
	{
		Vector3 pos = CalculateNewPos();
		pos.z = transform.position.z;
		transform.position = pos;
	}
	
	private Vector3 CalculateNewPos()
	{
		Vector2 touchPos = uiItem.Touch.position;
		
		Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
		Vector3 screenPos = new Vector3(touchPos.x, touchPos.y, transform.position.z - cam.transform.position.z);
		Vector3 pos = cam.ScreenToWorldPoint(screenPos);
		
		pos.z = transform.position.z;
		pos += offset;
		
		return pos;
	}
	
	public void ButtonDown()
	{
		if (!isBtnActive) {
			tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
		}
		
		star.Complete();
		
		isBtnActive = true;
		// The offset is zeroed first so CalculateNewPos returns the raw touch point. Storing the
		// difference keeps the grab point under the finger instead of snapping the object's centre
		// to it.
		offset = Vector3.zero;
		
		Vector3 pos = CalculateNewPos();
		offset = (transform.position - pos);
		
		// Stops any return tween left from an earlier release so it doesn't pull against the drag.
		LeanTween.cancel(gameObject);
		AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
		
		transform.position = new Vector3(transform.position.x, transform.position.y, -4);
	}
	
	public void ButtonRelease()
	{	
		if (isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		
		isBtnActive = false;	
		AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
		
		// The distance is taken in 2D, so depth is ignored. The left scale is tested first and
		// wins when both are within range.
		if (Vector2.Distance(transform.position, leftScale.transform.position) < 1 ) {
			// Leaving the current scale's slot first stops the item being counted on both pans.
			if (transform.parent == leftScale.transform || transform.parent == rightScale.transform) {
				gameObject.GetComponentInParent<Door042Scale>().DeleteObject(this);
			}
			
			transform.parent = leftScale.transform;
			leftScale.AddedObject(this);
	
		} else if (Vector2.Distance(transform.position, rightScale.transform.position) < 1) {	
			if (transform.parent == leftScale.transform || transform.parent == rightScale.transform) {
				gameObject.GetComponentInParent<Door042Scale>().DeleteObject(this);
			}
			
			transform.parent = rightScale.transform;
			rightScale.AddedObject(this);

		} else {
			// Dropped away from both scales, so the item is removed from each one (nothing happens
			// on a scale that doesn't hold it) and tweened back.
			transform.parent = controller.transform;
			leftScale.DeleteObject(this);
			rightScale.DeleteObject(this);
			LeanTween.moveLocal(gameObject, startPos, 0.5f);
		}	
		
		weightController.CheckWeight();
	}	
}
