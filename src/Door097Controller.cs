/*
 * Holds the black cover sprite that Door097Room fades in and out during room switches.
 */
using UnityEngine;

public class Door097Controller : MonoBehaviour 
{
	public GameObject blackCover;
}
