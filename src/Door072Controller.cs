/*
 * Appends each button value to currentValue and opens the door when the entry equals validValue.
 * Each input is checked as a prefix: an entry that is too long or is not a prefix clears it, plays
 * a buzz and turns every button transparent. An exact match disables every button collider and
 * records room 73 as opened.
 */
using UnityEngine;

public class Door072Controller : MonoBehaviour {
	public string validValue;
	private string currentValue;
	private GameManager gameManager;
	public RoomController controller;
	public Collider[] buttons;

	void Start() {
		currentValue = string.Empty;
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void PutValue(string value) {
		currentValue += value;
		// With validValue "132", the entry "13" is a prefix and waits for more input, while "12"
		// fails the prefix test and resets.
		if(currentValue.Length > validValue.Length) {
			currentValue = string.Empty;
			AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
			for (int i = 0; i < buttons.Length; i++) {
				LeanTween.cancel(buttons[i].gameObject);
				buttons[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0f);
			}
		} else if(!validValue.Substring(0, currentValue.Length).Equals(currentValue)) {
			currentValue = string.Empty;
			AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
			for (int i = 0; i < buttons.Length; i++) {
				LeanTween.cancel(buttons[i].gameObject);
				buttons[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0f);
			}
		} else if(validValue.Equals(currentValue)) {
			for (int i = 0; i < buttons.Length; i++) {
				buttons[i].enabled = false;
			}
			OpenThisDoor();
		}
	}

	private void OpenThisDoor() {
		controller.OpenDoor();
		
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 73)
			PlayerPrefs.SetInt("LastOpenedRoomID", 73);
		
		PlayerPrefs.SetInt("Room073State", 1);
		PlayerPrefs.Save();
		this.enabled = false;
	}
}
