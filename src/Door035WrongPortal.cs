/*
 * Sends any 2D collider entering this trigger back to its start through its Door035Ball.
 */
using UnityEngine;

public class Door035WrongPortal : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other) {
        other.GetComponent<Door035Ball>().MoveToStartPos();
    }
}
