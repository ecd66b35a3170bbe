/*
 * A power gauge whose y-scale ping-pongs toward 0; the scale at the moment it is stopped becomes
 * the throw strength.
 */
using UnityEngine;

public class Door043Power : MonoBehaviour
{
	public bool isMoved; 

	public void MovePowerPitch()
	{
		isMoved = true;
		LeanTween.scaleY(this.gameObject, 0f, 0.5f).setLoopPingPong();	
	}

	public float Power()
	{
		LeanTween.cancel(this.gameObject);
		return transform.localScale.y;
	}

	public void MoveStartScale()
	{
		LeanTween.scaleY(this.gameObject, 1f, 1f);
	}
}
