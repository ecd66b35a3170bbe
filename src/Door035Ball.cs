using UnityEngine;

public class Door035Ball : MonoBehaviour {
    Vector3 startPos;

    /// <summary>
    /// Remembers where the ball lies when the room starts.
    /// </summary>
    void Start() {
        startPos = transform.localPosition;
    }

    /// <summary>
    /// Sends the ball back to where it was when the room started.
    /// </summary>
    public void MoveToStartPos() {
        transform.localPosition = startPos;
    }
}
