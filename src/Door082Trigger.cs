/*
 * Collects the values sent by Door082Lock pieces and compares them step by step with validValue. A
 * wrong step clears the input and closes every lock. The full code disables the circle, fades
 * hiddenItem out and opens the door.
 */
using DG.Tweening;
using UnityEngine;

public class Door082Trigger : MonoBehaviour
{
	public string validValue;

	public Door082Lock[] locks;

	public RoomController controller;

	public GameObject[] hiddenItem;

	public Door082Circle circleController;

	public TutorialStar star;

	private string currentValue;

	private GameManager gameManager;

	private bool isActive;

	private void Update()
	{
		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			star.Show();
		}
	}

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void PutValue(string value)
	{
		// currentValue starts null, and C# concatenation onto null yields just value.
		currentValue += value;
		AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
		// The length test comes first because Substring would throw for an input longer than
		// validValue. Example with "312": "3" and "31" pass, while "32" fails the prefix test and
		// resets.
		if (currentValue.Length > validValue.Length)
		{
			currentValue = string.Empty;
			NotCorrectValue();
		}
		else if (!validValue.Substring(0, currentValue.Length).Equals(currentValue))
		{
			currentValue = string.Empty;
			NotCorrectValue();
		}
		else if (validValue.Equals(currentValue))
		{
			circleController.GetComponent<Collider>().enabled = false;
			circleController.OnRelease();
			for (int i = 0; i < hiddenItem.Length; i++)
			{
				LeanTween.alpha(hiddenItem[i], 0f, 0.7f);
			}
			star.Complete();
			OpenThisDoor();
		}
	}

	private void NotCorrectValue()
	{
		for (int i = 0; i < locks.Length; i++)
		{
			// A running tween on the button is cancelled so a lock still opening does not overlap
			// the close.
			LeanTween.cancel(locks[i].button);
			locks[i].CloseLock();
		}
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 83)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID", 83);
		}
		PlayerPrefs.SetInt("Room083State", 1);
		PlayerPrefs.Save();
		enabled = false;
	}
}
