/*
 * Holds the shared state of the lock puzzle: the cylinder slots, the button colliders and the two
 * lockers. Buttons switch every collider off before a move, and SetOnColliders turns them back on
 * and runs CheckLocks. CheckLocks opens the door once the left lock sits at -1 and the right at 4.
 */
using DG.Tweening;
using UnityEngine;

public class Door085Controller : MonoBehaviour
{
	public Door085Cylinder[] cylinders;

	public Collider[] buttons;

	public Door085Locker leftLock;

	public Door085Locker rightLock;

	public GameObject[] hiddenObj;

	public RoomController controller;

	private bool isActive;

	private void Update()
	{
		if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			// The loop runs over cylinders, so only buttons with an index below cylinders.Length
			// get their star shown; null cylinder slots are skipped.
			for (int i = 0; i < cylinders.Length; i++)
			{
				if (cylinders[i] != null)
				{
					cylinders[i].star.Show();
				}
				if (i < buttons.Length)
				{
					buttons[i].GetComponent<Door085Button>().star.Show();
				}
			}
		}
	}

	public void SetOffColliders()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].enabled = false;
		}
	}

	public void SetOnColliders()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].enabled = true;
		}
		CheckLocks();
	}

	/// <summary>
	/// Returns the slot index of the first non-null cylinder with the same name, or -1 when none
	/// matches.
	/// </summary>
	public int GetCylinderState(Door085Cylinder cyl)
	{
		for (int i = 0; i < cylinders.Length; i++)
		{
			if (cylinders[i] != null && cyl.name == cylinders[i].name)
			{
				return i;
			}
		}
		return -1;
	}

	public void CheckLocks()
	{
		if (leftLock.lockState == -1 && rightLock.lockState == 4)
		{
			SetOffColliders();
			for (int i = 0; i < hiddenObj.Length; i++)
			{
				LeanTween.alpha(hiddenObj[i], 0f, 0.8f);
			}
			OpenThisDoor();
		}
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 86)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID", 86);
		}
		PlayerPrefs.SetInt("Room086State", 1);
		PlayerPrefs.Save();
		enabled = false;
	}
}
