/*
 * One button of a sliding lock: it moves a Door085Locker one step along lockState, from -1 to 5,
 * checked against the cylinders in Door085Controller. lockerState picks the rule set, and a
 * cylinder whose cylinderState equals it blocks its cell. Each step changes lockState and
 * bottomPartLockState together and switches all buttons off. It then tweens the lock, and the
 * buttons return and the locks are checked when the tween ends.
 */
using DG.Tweening;
using UnityEngine;

public class Door085Button : MonoBehaviour
{
	public Door085Controller btnController;

	public Door085Locker locker;

	public float state1;

	public float state2;

	public float state3;

	public float state4;

	public float state5;

	/// <summary>
	/// Read here as 0 or 1; it picks both the movement rules and the height used at lockState -1.
	/// </summary>
	public int lockerState;

	public TutorialStar star;

	private GameManager gameManager;

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickUpButton()
	{
		// 5 is the top; from 4, only a lockerState 1 button may make the last step.
		if (locker.lockState > 4)
		{
			return;
		}
		if (locker.lockState == 4)
		{
			if (lockerState == 1)
			{
				btnController.SetOffColliders();
				locker.lockState++;
				locker.bottomPartLockState++;
				MoveLock();
			}
			return;
		}
		// Two cells are checked: the one above bottomPartLockState must not hold a cylinder of
		// this state, and the one above lockState must be empty or hold another state. Example:
		// with bottomPartLockState 1, a state-0 cylinder at index 2 returns at once.
		if (locker.bottomPartLockState >= -1 && lockerState == 0)
		{
			if (btnController.cylinders[locker.bottomPartLockState + 1] != null && btnController.cylinders[locker.bottomPartLockState + 1].cylinderState == lockerState)
			{
				return;
			}
			if (btnController.cylinders[locker.lockState + 1] == null || btnController.cylinders[locker.lockState + 1].cylinderState != lockerState)
			{
				btnController.SetOffColliders();
				locker.lockState++;
				locker.bottomPartLockState++;
				MoveLock();
			}
			return;
		}
		if (locker.bottomPartLockState < 4 && lockerState == 1)
		{
			if (btnController.cylinders[locker.bottomPartLockState + 1] != null && btnController.cylinders[locker.bottomPartLockState + 1].cylinderState == lockerState)
			{
				return;
			}
			if (btnController.cylinders[locker.lockState + 1] == null || btnController.cylinders[locker.lockState + 1].cylinderState != lockerState)
			{
				btnController.SetOffColliders();
				locker.lockState++;
				locker.bottomPartLockState++;
				MoveLock();
			}
		}
		else if (btnController.cylinders[locker.lockState + 1] == null || btnController.cylinders[locker.lockState + 1].cylinderState != lockerState)
		{
			btnController.SetOffColliders();
			locker.lockState++;
			locker.bottomPartLockState++;
			MoveLock();
		}
	}

	public void ClickDownButton()
	{
		// -1 is the bottom; from 0, a lockerState 0 button always drops to -1, while a lockerState
		// 1 button needs the cell below bottomPartLockState free of its state.
		if (locker.lockState < 0)
		{
			return;
		}
		if (locker.lockState == 0)
		{
			if (lockerState == 0)
			{
				btnController.SetOffColliders();
				locker.lockState--;
				locker.bottomPartLockState--;
				MoveLock();
			}
			else if (lockerState == 1 && (btnController.cylinders[locker.bottomPartLockState - 1] == null || btnController.cylinders[locker.bottomPartLockState - 1].cylinderState != lockerState))
			{
				btnController.SetOffColliders();
				locker.lockState--;
				locker.bottomPartLockState--;
				MoveLock();
			}
		}
		else if (locker.bottomPartLockState > 0 && lockerState == 0)
		{
			if (btnController.cylinders[locker.bottomPartLockState - 1] != null && btnController.cylinders[locker.bottomPartLockState - 1].cylinderState == lockerState)
			{
				return;
			}
			if (btnController.cylinders[locker.lockState - 1] == null || btnController.cylinders[locker.lockState - 1].cylinderState != lockerState)
			{
				btnController.SetOffColliders();
				locker.lockState--;
				locker.bottomPartLockState--;
				MoveLock();
			}
		}
		else if (locker.bottomPartLockState <= 5 && lockerState == 1)
		{
			if (btnController.cylinders[locker.bottomPartLockState - 1] == null || btnController.cylinders[locker.bottomPartLockState - 1].cylinderState != lockerState)
			{
				if (btnController.cylinders[locker.lockState - 1] == null || btnController.cylinders[locker.lockState - 1].cylinderState != lockerState)
				{
					btnController.SetOffColliders();
					locker.lockState--;
					locker.bottomPartLockState--;
					MoveLock();
				}
			}
		}
		else if (btnController.cylinders[locker.lockState - 1] == null || btnController.cylinders[locker.lockState - 1].cylinderState != lockerState)
		{
			btnController.SetOffColliders();
			locker.lockState--;
			locker.bottomPartLockState--;
			MoveLock();
		}
	}

	public void MoveLock()
	{
		star.Complete();
		AudioSource.PlayClipAtPoint(gameManager.sndBeep2, Camera.main.transform.position);
		// Heights: -1 is -3.3 for lockerState 0 or 0.55 otherwise, 0 to 4 use state1 to state5,
		// and 5 is 2.6. Each case re-enables the buttons only after the 0.4 second tween.
		switch (locker.lockState)
		{
		case -1:
			if (lockerState == 0)
			{
				LeanTween.moveLocalY(locker.gameObject, -3.3f, 0.4f).setOnComplete(() =>
				{
					btnController.SetOnColliders();
				});
			}
			else
			{
				LeanTween.moveLocalY(locker.gameObject, 0.55f, 0.4f).setOnComplete(() =>
				{
					btnController.SetOnColliders();
				});
			}
			break;
		case 0:
			LeanTween.moveLocalY(locker.gameObject, state1, 0.4f).setOnComplete(() =>
			{
				btnController.SetOnColliders();
			});
			break;
		case 1:
			LeanTween.moveLocalY(locker.gameObject, state2, 0.4f).setOnComplete(() =>
			{
				btnController.SetOnColliders();
			});
			break;
		case 2:
			LeanTween.moveLocalY(locker.gameObject, state3, 0.4f).setOnComplete(() =>
			{
				btnController.SetOnColliders();
			});
			break;
		case 3:
			LeanTween.moveLocalY(locker.gameObject, state4, 0.4f).setOnComplete(() =>
			{
				btnController.SetOnColliders();
			});
			break;
		case 4:
			LeanTween.moveLocalY(locker.gameObject, state5, 0.4f).setOnComplete(() =>
			{
				btnController.SetOnColliders();
			});
			break;
		case 5:
			LeanTween.moveLocalY(locker.gameObject, 2.6f, 0.4f).setOnComplete(() =>
			{
				btnController.SetOnColliders();
			});
			break;
		}
	}
}
