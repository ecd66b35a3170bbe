using UnityEngine;

/// <summary>
/// A room's video hint, on the room's hint animator. Bought help plays it instead of the animator.
/// </summary>
public class VideoTutorial : MonoBehaviour {

	// The video's object; may be left unset.
	public GameObject video;

	public void ShowVideoTutorial () {
		if (video != null) {
			video.SetActive (true);
		}
	}
}
