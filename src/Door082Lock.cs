/*
 * A press-once lock: a trigger entering it raises its button 0.08 and sends its value to the
 * Door082Trigger on the entering collider. CloseLock lowers the button and re-arms the lock only
 * when that tween ends.
 */
using DG.Tweening;
using UnityEngine;

public class Door082Lock : MonoBehaviour
{
	public GameObject button;

	public string value;

	private bool isUsed;

	private void OnTriggerEnter(Collider trigger)
	{
		if (!isUsed)
		{
			OpenLock();
			trigger.GetComponent<Door082Trigger>().PutValue(value);
		}
	}

	public void CloseLock()
	{
		LeanTween.moveLocalY(button, 0f, 0.3f).setOnComplete(() =>
		{
			isUsed = false;
		});
	}

	private void OpenLock()
	{
		isUsed = true;
		LeanTween.moveLocalY(button, 0.08f, 0.3f);
	}
}
