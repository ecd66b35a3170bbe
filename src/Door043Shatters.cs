/*
 * On start, runs one tween into place and disables itself. The object named "Shatters (4)" slides
 * along x instead of dropping.
 */
using UnityEngine;

public class Door043Shatters : MonoBehaviour {
	
	public float toDrop;
	public float dropTime;
	
	void Start () 
	{
		if (gameObject.name.Equals("Shatters (4)")) {
			LeanTween.moveLocalX(gameObject, -4.2f, 0.4f);
		} else {
			LeanTween.moveLocalY(gameObject, toDrop, dropTime);
		}
		
		this.enabled = false;
	}
}
