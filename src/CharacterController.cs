using UnityEngine;

/// <summary>
/// The helper character that brings a room's hint message (the game's own class, not the engine's).
/// </summary>
public class CharacterController : MonoBehaviour {

	public static CharacterController Instance { get; private set; }

	// The character's window; may be left unset.
	public GameObject character;

	[HideInInspector]
	public int messageId;

	void Awake () {
		Instance = this;
	}

	public void ShowCharacter (int messageId, CharacterTab tab) {
		this.messageId = messageId;
		if (character != null) {
			character.SetActive (true);
		}
	}

	public void HideCharacter () {
		if (character != null) {
			character.SetActive (false);
		}
	}
}
