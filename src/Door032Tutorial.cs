using UnityEngine;

/// <summary>
/// Moves room 32's hint to the next thing still to do. Called whenever an obstacle is cleared
/// and whenever a part reaches home.
/// </summary>
public class Door032Tutorial : MonoBehaviour {

	/// <summary>
	/// The nine parts' colliders, in the order the hint takes them. A part's collider is on while
	/// it is free and waiting to be moved home, and off while it is still hidden or once it has
	/// moved.
	/// </summary>
	public Collider[] parts;
	/// <summary>
	/// The obstacles' colliders (box, curtain, decor, right slide, spear, stone, phone), in the
	/// order the hint takes them. Each turns off when its obstacle is cleared.
	/// </summary>
	public Collider[] obstacles;
	public RoomController controller;

	/// <summary>
	/// A free part comes first: hint 1 + its index. Otherwise the first obstacle still in place:
	/// hint parts.Length + 1 + its index (10 to 16 with nine parts). When nothing is left the hint
	/// stays as it is; the parts controller then shows the key.
	/// </summary>
	public void Tutorial() {
		for(int i = 0; i < parts.Length; i++) {
			if(parts[i].enabled) {
				controller.tutorialAnimator.SetInteger ("State", i + 1);
				return;
			}
		}

		for(int i = 0; i < obstacles.Length; i++) {
			if(obstacles[i].enabled) {
				controller.tutorialAnimator.SetInteger ("State", parts.Length + 1 + i);
				return;
			}
		}
	}
}
