/*
 * Holds a target's shatter object, hit flag and star, which Door043Stone sets and reads.
 */
using UnityEngine;

public class Door043Target : MonoBehaviour
{
	public GameObject shatters;
	public bool isCrush;
	public TutorialStar star;
}
