/*
 * While the object is held, it turns around z to point toward the pointer.
 */
using UnityEngine;

public class Door082Circle : tk2dUIBaseItemControl
{
	private bool isBtnActive;

	private Vector3 prePos;

	private void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnDown += OnDown;
			uiItem.OnRelease += OnRelease;
		}
	}

	private void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= OnDown;
			uiItem.OnRelease -= OnRelease;
		}
	}

	public void OnDown()
	{
		isBtnActive = true;
	}

	public void OnRelease()
	{
		isBtnActive = false;
	}

	private void Update()
	{
		if (!isBtnActive)
		{
			return;
		}
		Vector3 pointerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Vector2.Angle has no sign, so whether the pointer is above or below the object picks the
		// sign before 93 is subtracted. Example: a pointer straight below gives 90, so z becomes
		// -183.
		float angle = Vector2.Angle(Vector2.right, pointerPos - transform.position);
		if (transform.position.y < pointerPos.y)
		{
			transform.eulerAngles = new Vector3(0f, 0f, angle - 93f);
		}
		else
		{
			transform.eulerAngles = new Vector3(0f, 0f, -angle - 93f);
		}
	}
}
