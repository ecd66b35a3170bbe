/*
 * Checks the digits rung on Door084Bell against validValue as they arrive. Input that runs past
 * validValue or stops matching its start is cleared with an error sound. The exact code disables
 * the bell, completes the star and opens the door.
 */
using DG.Tweening;
using UnityEngine;

public class Door084BellController : MonoBehaviour
{
	public string validValue;

	public RoomController controller;

	public Collider bell;

	public TutorialStar starFace;

	private string currentValue;

	private GameManager gameManager;

	private bool isActive;

	private void Update()
	{
		if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			starFace.Show();
		}
	}

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void PutValue(string value)
	{
		// currentValue begins null, which C# concatenation treats as empty.
		currentValue += value;
		// Length is tested before Substring, which would throw for a longer input. Example with
		// "425": "4" and "42" pass, while "43" resets.
		if (currentValue.Length > validValue.Length)
		{
			currentValue = string.Empty;
			AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
		}
		else if (!validValue.Substring(0, currentValue.Length).Equals(currentValue))
		{
			currentValue = string.Empty;
			AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
		}
		else if (validValue.Equals(currentValue))
		{
			bell.enabled = false;
			starFace.Complete();
			OpenThisDoor();
		}
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 85)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID", 85);
		}
		PlayerPrefs.SetInt("Room085State", 1);
		PlayerPrefs.Save();
		enabled = false;
	}
}
