/*
 * Checks the order in which stones are clicked against validValue, one character per click. A
 * wrong prefix fades and locks every stone, then resets them all one second later. A full match
 * opens the door and saves progress. After each click the tutorial hint is set to the next
 * expected character.
 */
using UnityEngine;

public class Door016StoneController : MonoBehaviour {

	public string currentValue;
	public string validValue;
	public Door016Stone[] stones;
	public RoomController controller;
	public GameObject switchLevelRegion;
	bool isUsed;
	GameManager gameManager;

	bool isActive;
	/// <summary>
	/// Shows the stones' stars once, on the first frame this room is active; stones without a star
	/// are skipped.
	/// </summary>
	void Update(){
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive){
			isActive = true;
			for(int i = 0; i < stones.Length; i++){
				if(stones[i].star != null){
					stones [i].star.Show ();
				}
			}
		}
	}

	void Start(){
		currentValue = string.Empty;
		gameManager = GameManager.Instance;
	}

	/// <summary>
	/// Appends the value, then checks it as a prefix of validValue. With validValue "312", the
	/// inputs "3" then "1" stay valid, "3" then "2" calls Wrong, and "312" opens the door.
	/// </summary>
	public void PutValue(string value){
		currentValue += value;
		if (currentValue.Length > validValue.Length) {
			Wrong ();
		} else if (!validValue.Substring (0, currentValue.Length).Equals (currentValue)) {
			Wrong ();
		} else if (validValue.Equals(currentValue)) {
			OpenThisDoor ();
		}
		// This also runs after Wrong has emptied currentValue, so the hint goes back to the first
		// character. Every character of validValue must be a digit, or int.Parse throws.
		if (currentValue.Length < validValue.Length) {
			controller.tutorialAnimator.SetInteger ("State", int.Parse (validValue.Substring (currentValue.Length, 1)));
		}
	}

	/// <summary>
	/// Colliders stay off until Delay calls each stone's Reset, so clicks during the one-second
	/// pause are ignored.
	/// </summary>
	void Wrong(){
        isUsed = false;
        foreach (Door016Stone st in stones) {
			LeanTween.alpha (st.gameObject, 0, 0.3f);
			LeanTween.alpha (st.subStone, 1, 0.2f);
			st.GetComponent<Collider>().enabled = false;
		}
		currentValue = string.Empty;
		Invoke ("Delay", 1f);
	}

	void Delay(){
		AudioSource.PlayClipAtPoint (gameManager.sndWater, Camera.main.transform.position);
		foreach(Door016Stone st in stones){
			st.Reset ();
		}
	}

	void OpenThisDoor(){
		foreach (Door016Stone st in stones) {
			st.GetComponent<Collider> ().enabled = false;
			LeanTween.alpha (st.gameObject, 0, 0.3f);
			LeanTween.alpha (st.subStone, 1, 0.2f);
		}
		switchLevelRegion.transform.localPosition = new Vector3(0, 0, -2);
                        controller.OpenDoor ();
		// Raises the saved furthest room to 17 without lowering a higher stored value, then
		// disables this component so Update stops.
		if(PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 17){
			PlayerPrefs.SetInt ("LastOpenedRoomID", 17);
		}
		PlayerPrefs.SetInt ("Room017State", 1);
		PlayerPrefs.Save ();
		this.enabled = false;

	}
}
