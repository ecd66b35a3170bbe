using UnityEngine;

/// <summary>
/// A room's own character (room 39's beggar), on the room's controller object.
/// </summary>
public class Character : MonoBehaviour {

	// The character's object; may be left unset.
	public GameObject character;

	public void ShowCharacter () {
		if (character != null) {
			character.SetActive (true);
		}
	}
}
