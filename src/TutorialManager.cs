using UnityEngine;

/// <summary>
/// Hint gestures: a hand that moves back and forth between two points until Reset.
/// </summary>
public class TutorialManager : MonoBehaviour {

	public static TutorialManager Instance { get; private set; }

	// The gesture's hand; may be left unset, then the gestures show nothing.
	public GameObject hand;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Drags from one held item to the other, to show that they combine.
	/// </summary>
	public void Combine (Vector3 from, Vector3 to) {
		ShowGesture (from, to, 1f);
	}

	/// <summary>
	/// Rubs between two points, one way taking time seconds (rooms 44 and 78).
	/// </summary>
	public void Scrub (Vector2 from, Vector2 to, float time) {
		ShowGesture (from, to, time);
	}

	public void Reset () {
		if (hand == null) {
			return;
		}
		LeanTween.cancel (hand);
		hand.SetActive (false);
	}

	void ShowGesture (Vector3 from, Vector3 to, float time) {
		if (hand == null) {
			return;
		}
		Reset ();
		hand.SetActive (true);
		hand.transform.position = from;
		LeanTween.move (hand, to, time).setLoopPingPong ();
	}
}
