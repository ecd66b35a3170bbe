/*
 * Checks three symbol sprites against fixed sprite ids whenever a seal changes, and drives the
 * room's tutorial animator. The match is cumulative: the first symbol right gives State 2, the
 * first two right give State 3. All three right sets State 0, locks the seals and opens the door
 * after one second. A wrong first symbol gives State 1.
 */
using UnityEngine;

public class Door029SymbolController : MonoBehaviour {

	public tk2dSprite[] symbolsSprite;
	public Door029Symbol[] seals;
	public RoomController controller;

	public void CheckCode() {
		// If the first symbol matches but a later one does not, the state set at the deepest
		// matching level stays in place.
		if(symbolsSprite[0].spriteId == 11) {
			this.controller.tutorialAnimator.SetInteger ("State", 2);

			if(symbolsSprite[1].spriteId == 10) {
				this.controller.tutorialAnimator.SetInteger ("State", 3);

				if(symbolsSprite[2].spriteId == 15) {
					this.controller.tutorialAnimator.SetInteger ("State", 0);

					// Switching to the active sprite and disabling colliders stops further clicks
					// from changing a solved code during the one-second delay.
					foreach(Door029Symbol seal in seals) {
						seal.ChangeSealSprite();
						seal.GetComponent<Collider > ().enabled = false;
					}

					Invoke("OpenThisDoor", 1f);
				}
			}
		}
		else {
			this.controller.tutorialAnimator.SetInteger ("State", 1);
		}
	}

	void OpenThisDoor() {
		foreach(Door029Symbol seal in seals) {
			seal.HideSymbols();
		}

		this.controller.OpenDoor ();

		// LastOpenedRoomID is only ever raised to 30, never lowered; a stored value of 35 stays
		// 35.
		if(PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 30) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 30);
		}

		PlayerPrefs.SetInt ("Room030State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;
	}
}
