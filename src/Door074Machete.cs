/*
 * On click, turns this object into a pickable Machete and picks it up 0.1 s later.
 */
using UnityEngine;

public class Door074Machete : MonoBehaviour {

	public void ClickMachete()
	{
		GetComponent<PickedItem>().enabled=true;
		GetComponent<tk2dSprite>().SetSprite("Machete");
		Invoke ("Delay",0.1f);
		enabled = false;
	}

	private void Delay()
	{
		GetComponent<PickedItem> ().Click ();
	}

}
