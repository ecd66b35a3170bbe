using UnityEngine;

/// <summary>
/// One room. Holds its id, its hint animator and message, and whether its door is open.
/// </summary>
public class RoomController : MonoBehaviour {

	public int roomID;
	// Hint animator driven through its "State" integer; null in rooms without hints.
	public Animator tutorialAnimator;
	// Message the helper character shows when the player buys help in a room without hint animator.
	public int tutorialMessageId;

	bool isDoorOpen;

	public void OpenDoor () {
		isDoorOpen = true;
	}

	public bool IsCompleteLevel () {
		return isDoorOpen;
	}

	/// <summary>
	/// Hides the room once the player has moved on to the next one.
	/// </summary>
	public void HideObjects () {
		gameObject.SetActive (false);
	}
}
