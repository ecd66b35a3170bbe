/*
 * Watches the two Door081Stella pieces: it shows each piece's tutorial star once when the room
 * becomes active. When both show their second picture, it opens the door, saves progress and turns
 * both pieces' colliders off.
 */
using DG.Tweening;
using UnityEngine;

public class Door081StellaController : MonoBehaviour
{
	public Door081Stella leftStella;

	public Door081Stella rightStella;

	public RoomController controller;

	public GameObject switchLevelRegion;

	private bool isActive;

	private void Update()
	{
		if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive = true;
			leftStella.star.Show();
			rightStella.star.Show();
		}
	}

	public void CheckStelles()
	{
		if (leftStella.isRightPic && rightStella.isRightPic)
		{
			OpenThisDoor();
			leftStella.GetComponent<Collider>().enabled = false;
			rightStella.GetComponent<Collider>().enabled = false;
		}
	}

	private void OpenThisDoor()
	{
		switchLevelRegion.transform.localPosition = Vector3.zero;
		controller.OpenDoor();
		// LastOpenedRoomID is only ever raised here, so opening this door never lowers saved
		// progress.
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 82)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID", 82);
		}
		PlayerPrefs.SetInt("Room082State", 1);
		PlayerPrefs.Save();
		enabled = false;
	}
}
