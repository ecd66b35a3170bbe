/*
 * Turns the two scale totals into a balance value and animates both chains and the needle to match
 * it. Door042Item calls CheckWeight after every drop. Update only reveals the tutorial stars the
 * first time this room becomes active. When the pans are level with all six weights on them, the
 * weights' colliders are switched off. After the 0.6 s tweens the door opens and progress is saved
 * to PlayerPrefs.
 */
using UnityEngine;

public class Door042WeightController : MonoBehaviour 
{
	/// <summary>
	/// The balance value is clamped to -5..5 and offset so that equal pans give 2, not 0.
	/// </summary>
	public int weight;
	public Door042Scale leftScale;
	public Door042Scale rightScale;
	public GameObject leftChain;
	public GameObject rightChain;
	public GameObject arrow;
	public RoomController controller;
	public Collider[] items;
	public bool isOpen = false;
	private GameManager gameManager;
	
	/// <summary>
	/// A latch so the stars are shown only once.
	/// </summary>
	private bool isActive;
	
	// Use this for initialization
	void Start () 
	{	
		gameManager = GameManager.Instance;
	}
	
	void Update ()
	{
		if (gameManager.GetActiveRoomId().Equals(controller.roomID)) {
			if (!isActive) {
				isActive = true;
				for (int i=0; i<items.Length; i++) {
					items[i].GetComponent<Door042Item>().star.Show();
				}
			}
		}
	}
	
	public void CheckWeight()
	{
		// For example, left 3 and right 1 gives 2 + 3 - 1 = 4, while left 0 and right 9 gives -7,
		// which is clamped to -5. A weight of 0, needed to open, means the right pan is heavier by
		// exactly 2.
		weight = 2 + leftScale.GetScaleWeight() - rightScale.GetScaleWeight();
		if (weight > 5) {
			weight = 5;
		} else if (weight < -5) {
			weight = -5;
		}
		
		LeanTween.cancel(gameObject);
		// Each case raises one chain and lowers the other by mirrored amounts, and turns the arrow
		// to a fixed angle. The 0.6 s duration matches the delay before the door opens.
		switch(weight) {
			case -1:
				LeanTween.moveLocalY(rightChain, 1.61f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.77f, 0.6f);
				LeanTween.rotateZ(arrow, 345, 0.6f);
				break;
			
			case -2:
				LeanTween.moveLocalY(rightChain, 1.54f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.85f, 0.6f);
				LeanTween.rotateZ(arrow, 310, 0.6f);
				break;
			
			case -3:
				LeanTween.moveLocalY(rightChain, 1.43f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.93f, 0.6f);
				// If the arrow sits between 45 and 130 degrees, it is sent to 0 first and then on
				// to the target. The two 0.3 s halves keep the total at 0.6 s.
				if (arrow.transform.eulerAngles.z > 45 && arrow.transform.eulerAngles.z < 130) {
					LeanTween.rotateZ(arrow, 0f, 0.3f).setOnComplete(() => {
						LeanTween.rotateZ(arrow, 280f, 0.3f);						
					});
				} else {
					LeanTween.rotateZ(arrow, 280f, 0.6f);
				}
				break;
			
			case -4:
				LeanTween.moveLocalY(rightChain, 1.35f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.99f, 0.6f);
				if (arrow.transform.eulerAngles.z > 45 && arrow.transform.eulerAngles.z < 130) {
					LeanTween.rotateZ(arrow, 0f, 0.3f).setOnComplete(() => {
						LeanTween.rotateZ(arrow, 252f, 0.3f);						
					});
				} else {
					LeanTween.rotateZ(arrow, 252f, 0.6f);
				}
				break;
			
			case -5:
				LeanTween.moveLocalY(rightChain, 1.3f, 0.6f);
				LeanTween.moveLocalY(leftChain, 2f, 0.6f);
				if (arrow.transform.eulerAngles.z > 45 && arrow.transform.eulerAngles.z < 130) {
					LeanTween.rotateZ(arrow, 0f, 0.3f).setOnComplete(() => {
						LeanTween.rotateZ(arrow, 235f, 0.3f);						
					});
				} else {
					LeanTween.rotateZ(arrow, 235f, 0.6f);
				}
				break;
			
			case 0:
				LeanTween.moveLocalY(rightChain, 1.69f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.69f, 0.6f);
				LeanTween.rotateZ(arrow, 2f, 0.6f);
				break;
			
			case 1:
				LeanTween.moveLocalY(rightChain, 1.77f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.61f, 0.6f);
				LeanTween.rotateZ(arrow, 17, 0.6f);
				break;
			
			case 2:
				LeanTween.moveLocalY(rightChain, 1.85f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.53f, 0.6f);
				LeanTween.rotateZ(arrow, 50f, 0.6f);
				break;
			
			
			case 3:
				LeanTween.moveLocalY(rightChain, 1.93f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.43f, 0.6f);
				// The same two-step swing for positive weights, used when the arrow is between 230
				// and 320 degrees.
				if (arrow.transform.eulerAngles.z > 230 && arrow.transform.eulerAngles.z < 320) {
					LeanTween.rotateZ(arrow, 0f, 0.3f).setOnComplete(() => {
						LeanTween.rotateZ(arrow, 80f, 0.3f);						
					});
				} else {
					LeanTween.rotateZ(arrow, 80f, 0.6f);
				}
				break;
			
			case 4:
				LeanTween.moveLocalY(rightChain, 1.99f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.35f, 0.6f);
				if (arrow.transform.eulerAngles.z > 230 && arrow.transform.eulerAngles.z < 320) {
					LeanTween.rotateZ(arrow, 0f, 0.3f).setOnComplete(() => {
						LeanTween.rotateZ(arrow, 105f, 0.3f);						
					});
				} else {
					LeanTween.rotateZ(arrow, 105f, 0.6f);
				}
				break;
			
			case 5:
				LeanTween.moveLocalY(rightChain, 2f, 0.6f);
				LeanTween.moveLocalY(leftChain, 1.3f, 0.6f);
				if (arrow.transform.eulerAngles.z > 230 && arrow.transform.eulerAngles.z < 320) {
					LeanTween.rotateZ(arrow, 0f, 0.3f).setOnComplete(() => {
						LeanTween.rotateZ(arrow, 125f, 0.3f);						
					});
				} else {
					LeanTween.rotateZ(arrow, 125f, 0.6f);
				}
				break;
		}
		
		// items must hold at least six entries, each carrying a Door042Item, and only the first
		// six are checked.
		if (weight == 0 && 
			(items[0].GetComponent<Door042Item>().onScales &&
			 items[1].GetComponent<Door042Item>().onScales &&
			 items[2].GetComponent<Door042Item>().onScales &&
			 items[3].GetComponent<Door042Item>().onScales &&
			 items[4].GetComponent<Door042Item>().onScales &&
			 items[5].GetComponent<Door042Item>().onScales)) {

			isOpen = true;
			foreach (Collider item in items) {
				item.enabled = false;
				// Disabling this component stops Update, but a pending Invoke still runs.
				this.enabled = false;
			}
			// The delay lets the chain and arrow tweens finish before the door opens.
			Invoke("OpenThisDoor", 0.6f);
		}
	}
	
	private void OpenThisDoor() 
	{
		controller.OpenDoor();
		// The stored furthest room defaults to 1 and is only ever raised, so replaying an earlier
		// room never lowers it.
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 43) {
			PlayerPrefs.SetInt("LastOpenedRoomID", 43);
		}
		PlayerPrefs.SetInt("Room043State", 1);
		PlayerPrefs.Save();
		
		this.enabled = false;
	}
}
