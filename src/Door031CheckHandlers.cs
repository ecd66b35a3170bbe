/*
 * Runs after each slider knob settles. It refreshes the tutorial hint, and once all four handlers
 * show sprite id 3 it disables their colliders and opens the door, recording progress toward room
 * 32.
 */
using UnityEngine;

public class Door031CheckHandlers : MonoBehaviour {

	public tk2dSprite[] handlers;
	public RoomController controller;
	public Door031Tutorial tutorialController;

	public void CheckHandlers() {
		tutorialController.Tutorial ();

		// Reads exactly indices 0–3, so handlers must hold at least four sprites.
		if(handlers[0].spriteId == 3 && handlers[1].spriteId == 3 && handlers[2].spriteId == 3 && handlers[3].spriteId == 3) {
			foreach(tk2dSprite handler in handlers) {
				handler.GetComponent<Collider> ().enabled = false;
			}

			OpenThisDoor ();
		}
	}

	void OpenThisDoor() {
		this.controller.OpenDoor ();

		if(PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 32) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 32);
		}

		PlayerPrefs.SetInt ("Room032State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;
	}
}
