/*
 * Holds one puzzle cell's target, current and starting item, and Restart returns it to the start.
 */
using UnityEngine;

public class Door040Cell : MonoBehaviour {

	public Door040Item requiredElement;
	public Door040Item currentElement;
	public Door040Item startElement;

	void Start(){
		startElement = currentElement;
	}

	public void Restart(){
		currentElement = startElement;
	}
}
