/*
 * Steps one number wheel through its ten sprites on each click and then asks the lock controller
 * to check the code. The sprite set is named by switcher's value before it is advanced, so the
 * controller compares the next value, not the one on screen. Starting from 1, the first click
 * shows sprite "1" and leaves switcher at 2. A wheel showing "5" therefore has switcher 6.
 */
using UnityEngine;

public class Door018Number : MonoBehaviour {

	GameManager gameManager;
	public Door018LockController lockController;
	public int switcher = 1;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void ChangeNumber () {
		AudioSource.PlayClipAtPoint (gameManager.sndClick2, Camera.main.transform.position);
		switch (switcher) {
		case 0:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 1:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 2:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 3:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 4:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 5:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 6:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 7:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		case 8:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher++;
			break;
		// Wraps after 9: sprite "9" is shown and switcher drops to 0, so the next click shows "0".
		case 9:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString ());
			switcher = 0;
			break;
		}
		// Runs on every click, even when switcher was outside 0 to 9 and no case matched.
		lockController.CheckCode ();
	}
}
