/*
 * Runs the colour puzzle: it keeps only one Door083Paint active at a time. After each recolour it
 * checks whether every Door083Part has its target colour, then disables input, fades the parts and
 * opens the door.
 */
using DG.Tweening;
using UnityEngine;

public class Door083Controller : MonoBehaviour
{
	public Door083Paint[] paints;

	public Door083Part[] parts;

	public RoomController controller;

	private bool isActive;

	private void Update()
	{
		if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			for (int i = 0; i < paints.Length; i++)
			{
				paints[i].star.Show();
			}
		}
	}

	public void DeactivePaints(Door083Paint paint)
	{
		for (int i = 0; i < paints.Length; i++)
		{
			// Passing null deactivates every active paint, since no entry equals null.
			if (paints[i] != paint && paints[i].IsActive)
			{
				paints[i].DeactivePaint();
			}
		}
	}

	public void CheckParts()
	{
		// The loop breaks at the first wrong part, so the inner block runs only when the last
		// index is reached with all parts valid; an empty parts array does nothing.
		for (int i = 0; i < parts.Length; i++)
		{
			if (!parts[i].IsValidColor())
			{
				break;
			}
			if (i >= parts.Length - 1)
			{
				for (int j = 0; j < paints.Length; j++)
				{
					paints[j].GetComponent<Collider>().enabled = false;
				}
				DeactivePaints(null);
				// Invoke finds the method by its name string, so renaming HidePartsAndOpenDoor
				// would leave the door shut without a compile error.
				Invoke("HidePartsAndOpenDoor", 0.5f);
			}
		}
	}

	private void HidePartsAndOpenDoor()
	{
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i].GetComponent<Collider>().enabled = false;
			LeanTween.alpha(parts[i].gameObject, 0f, 0.8f);
		}
		OpenThisDoor();
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 84)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID", 84);
		}
		PlayerPrefs.SetInt("Room084State", 1);
		PlayerPrefs.Save();
		enabled = false;
	}
}
