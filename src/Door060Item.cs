using UnityEngine;

/// <summary>
/// An item of room 60. Its cell puts it back at startPos when the cell is reset.
/// </summary>
public class Door060Item : MonoBehaviour
{
    /// <summary>
    /// The item's local position when the room starts.
    /// </summary>
    [HideInInspector]
    public Vector3 startPos;

    void Start()
    {
        startPos = transform.localPosition;
    }
}
