/*
 * Holds an array of dot objects and has no behaviour of its own.
 */
using UnityEngine;

public class Door044Part : MonoBehaviour
{
	public GameObject[] dots;
}
