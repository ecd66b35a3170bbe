using UnityEngine;

/// <summary>
/// One hint star of a room: shown when the room starts, completed when its step is done.
/// </summary>
public class TutorialStar : MonoBehaviour {

	[HideInInspector]
	public bool isComplete;

	public void Show () {
		gameObject.SetActive (true);
	}

	public void Complete () {
		isComplete = true;
	}
}
