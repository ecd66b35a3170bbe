/*
 * Stores a point's neighbours and how many times it may be entered in one stroke; ClearCounter
 * copies counter into tempCounter, which Door026Move counts down.
 */
using UnityEngine;

public class Door026Point : MonoBehaviour
{
    public Door026Point[] connectionPoints;
    public bool isUse;
    public GameObject pic;
    public int tempCounter;
    public int counter;

	// Use this for initialization
	void Start () {
        ClearCounter();
	}

    public void ClearCounter()
    {
        tempCounter = counter;
    }
}
