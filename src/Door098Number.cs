using UnityEngine;

public class Door098Number : MonoBehaviour {

	private GameManager gameManager;
	public Door098LockController lockController;
	/// <summary>
	/// switcher holds the value the next tap will show, not the one on screen: a tap draws the
	/// current value, then advances it, wrapping 9 to 0. The lock resets it to 1 with sprite "0".
	/// </summary>
	public int switcher = 1;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ChangeNumber()
	{
		AudioSource.PlayClipAtPoint (gameManager.sndClick2, Camera.main.transform.position);
		switch (switcher) {
		case 0:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 1:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 2:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 3:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 4:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 5:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 6:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 7:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 8:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		case 9:
			gameObject.GetComponent<tk2dSprite> ().SetSprite (switcher.ToString());
			break;
		}
		// Advancing after drawing leaves switcher one ahead of the sprite; the lock allows for
		// that, so a wheel showing 4 (switcher 5) matches the code digit 4.
		if (switcher >= 9) 
		{
			switcher = 0;
		} 
		else 
		{
			switcher++;
		}
		lockController.CheckCode ();
	}
}
