/*
 * Lights the room-76 splinters and opens the door once both slots are filled.
 */
using UnityEngine;

public class Door076LightController : MonoBehaviour {

	public GameObject topLight;
	public GameObject bottomLight;
	public GameObject splinterLight;
	public GameObject mirror;
	public Door076AddedSplinter topSplinter;
	public Door076AddedSplinter bottomSplinter;
	public RoomController controller;

	public void CheckActiveSplinter()
	{
		// The bottom light needs both slots active. If the bottom slot is filled first, nothing
		// lights until the top one reports, and then both light together.
		if (topSplinter.isActive) {
			topSplinter.star.Complete ();
			LeanTween.alpha (topLight, 1, 0.3f);
			if (bottomSplinter.isActive) {
				bottomSplinter.star.Complete ();
				LeanTween.alpha (bottomLight, 1, 0.3f).setOnComplete (() => {
					LeanTween.alpha (splinterLight, 1, 0.5f).setOnComplete (()=>{
						// The door opens one second after the splinter light finishes fading in.
						Invoke("OpenThisDoor", 1f);
					});
				});
			}
		}
	}

	void OpenThisDoor()
	{
		LeanTween.alpha (mirror, 0, 0.8f);
		LeanTween.alpha (splinterLight, 0, 0.8f);
		controller.OpenDoor ();
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 77) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 77);
		}
		PlayerPrefs.SetInt ("Room077State",1);
		PlayerPrefs.Save ();
		enabled = false;
	}

}
