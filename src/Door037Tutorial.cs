/*
 * Sets the tutorial animator state according to which of the five colliders are still enabled.
 */
using UnityEngine;

public class Door037Tutorial : MonoBehaviour {
    public Collider[] parts;
    public RoomController controller;

    public void Tutorial() {
        if (parts[0].enabled || parts[1].enabled || parts[2].enabled) {
            controller.tutorialAnimator.SetInteger("State", 2);
        } else {
            controller.tutorialAnimator.SetInteger("State", 3);
            // State 3 is replaced by 4 once parts 3 and 4 are also disabled, and this component
            // then switches itself off.
            if (!parts[3].enabled && !parts[4].enabled) {
                controller.tutorialAnimator.SetInteger("State", 4);
                this.enabled = false;
            }
        }
    }
}
