/*
 * Maps the positions of the left and right knobs to a tutorial animator state. It runs at Start
 * and again after every knob settles.
 */
using UnityEngine;

public class Door031Tutorial : MonoBehaviour {

	public Door031SlideHandler leftHandler;
	public Door031SlideHandler rightHandler;
	public RoomController controller;

	void Start() {
		Tutorial ();
	}

	public void Tutorial() {
		// Left at 0 gives State 2. Left at 1 picks a state from the right knob: 2 gives 3, 1 gives
		// 4, 0 gives 5.
		if (this.leftHandler.GetPosition () == 0) {
			controller.tutorialAnimator.SetInteger ("State", 2);
		}

		else if (this.leftHandler.GetPosition () == 1) {
			// Any other combination, such as left at 2 or a knob between points (-1), leaves the
			// current state unchanged.
			if(this.rightHandler.GetPosition() == 2) {
				controller.tutorialAnimator.SetInteger ("State", 3);
			}
			else if(this.rightHandler.GetPosition() == 1) {
				controller.tutorialAnimator.SetInteger ("State", 4);
			}
			else if(this.rightHandler.GetPosition() == 0) {
				controller.tutorialAnimator.SetInteger ("State", 5);
			}
		}
	}
}
