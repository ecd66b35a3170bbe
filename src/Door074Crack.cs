/*
 * Breaks the room-74 door with two Icebreaker clicks while the door is closed. The first click
 * fades in the crack, and the second consumes the item, shows crack2 and opens the door.
 */
using UnityEngine;
using DG.Tweening;

public class Door074Crack : MonoBehaviour {

	public GameObject crack2;
	public GameObject switchLevelRegion;
	public RoomController controller;
	public TutorialStar starDoor;
	private GameManager gameManager;
	/// <summary>
	/// Click count: 0 before any hit, 1 after the first crack has faded in.
	/// </summary>
	private int switcher;
	
	void Start () {
		gameManager = GameManager.Instance;
	}

	public void CrackDoor()
	{
		if (gameManager.GetDoorState () == DoorStates.CLOSED) 
		{
			PickedItem picked = gameManager.GetInventoryController().GetActiveItem();
			if(picked != null)
			{
				if (picked.name.Equals ("Icebreaker")) {
					// The collider is off during the tween, so a double click can't skip a stage;
					// case 0 turns it back on.
					GetComponent<Collider>().enabled = false;
					AudioSource.PlayClipAtPoint (gameManager.sndBlow, Camera.main.transform.position);
					switch (switcher) {
					case 0:
						LeanTween.alpha (gameObject, 1, 0.3f).setOnComplete (() => {
							GetComponent<Collider> ().enabled = true;
							switcher ++;
						});
						break;
					case 1:
						gameManager.GetInventoryController ().GetActiveCell ().ExtractItem (true);
						LeanTween.alpha (gameObject, 0, 0.3f);
						LeanTween.alpha (crack2, 1, 0.3f).setOnComplete (()=>{
							starDoor.Complete();
							OpenThisDoor ();
							switchLevelRegion.transform.localPosition = Vector3.zero;
						});
						break;
					}
				}
			}
		}
	}
	void OpenThisDoor()
	{
		controller.OpenDoor ();
		// Progress to room 75 is only raised, never lowered.
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 75) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 75);
		}
		PlayerPrefs.SetInt ("Room075State",1);
		PlayerPrefs.Save ();
		enabled = false;
	}

}
