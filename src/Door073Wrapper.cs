/*
 * Schedules the linked elemental's Hit to run after timeToHit seconds.
 */
using UnityEngine;

public class Door073Wrapper : MonoBehaviour {

	public Door073Elemental elem;

	public void ElemHit(float timeToHit)
	{
		elem.Invoke ("Hit",timeToHit);
	}
}
