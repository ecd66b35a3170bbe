/*
 * A snap point that, when a knob is dropped on it, moves linked knobs: handlers[i] goes to point
 * index to[i], so to needs at least as many entries as handlers.
 */
using UnityEngine;

public class Door031Point : MonoBehaviour {

	public Door031SlideHandler[] handlers;
	public int[] to;

	public void Point() {
		for(int i = 0; i < handlers.Length; i++) {
			handlers[i].MoveHandler (to[i]);
		}
	}
}
