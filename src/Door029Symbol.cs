/*
 * A clickable seal that steps its symbol sprite through a fixed cycle of twelve sprite names on
 * each click, then asks the shared Door029SymbolController to test the combination. Start caches
 * the GameManager found by tag. Update uses that reference to show the tutorial star once, on the
 * first frame this room is active.
 */
using UnityEngine;

public class Door029Symbol : MonoBehaviour {

	public RoomController controller;
	public tk2dSprite symbol;
	/// <summary>
	/// Index of the sprite the next click applies. It starts at 1, so the first click shows "E".
	/// After case 11 it wraps to 0.
	/// </summary>
	public int switcher = 1;
	public Door029SymbolController symbolController;
	public TutorialStar star;
	private GameManager gameManager;
	/// <summary>
	/// Latch that keeps Update from calling star.Show again once the room has been entered.
	/// </summary>
	private bool isActive;

	void Update() {
		if(this.gameManager.GetActiveRoomId() == controller.roomID && !isActive) {
			isActive = true;
			star.Show ();
		}
	}

	void Start() {
		this.gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void ChangeSealSprite() {
		this.gameObject.GetComponent<tk2dSprite> ().SetSprite ("Seal_active");
	}

	/// <summary>
	/// Fades both the seal and its symbol sprite to transparent over 0.8 seconds; the controller
	/// calls this just before the door opens.
	/// </summary>
	public void HideSymbols() {
		LeanTween.alpha (this.gameObject, 0f, 0.8f);
		LeanTween.alpha (symbol.gameObject, 0f, 0.8f);
	}

	/// <summary>
	/// Every click completes the star, plays the click sound and advances the symbol, whether or
	/// not the code is right.
	/// </summary>
	public void ChangeSymbol() {
		star.Complete ();

		AudioSource.PlayClipAtPoint(this.gameManager.sndClick2, Camera.main.transform.position);

		// Each case sets a sprite and advances the index. For example, switcher 11 sets "y" and
		// resets to 0, so the next click shows "d". A value outside 0–11 matches no case and the
		// sprite stays unchanged.
		switch(this.switcher) {
		case 0:
			symbol.SetSprite("d");
			switcher++;
			break;
		case 1:
			symbol.SetSprite("E");
			switcher++;
			break;
		case 2:
			symbol.SetSprite("F");
			switcher++;
			break;
		case 3:
			symbol.SetSprite("g");
			switcher++;
			break;
		case 4:
			symbol.SetSprite("I");
			switcher++;
			break;
		case 5:
			symbol.SetSprite("j");
			switcher++;
			break;
		case 6:
			symbol.SetSprite("k");
			switcher++;
			break;
		case 7:
			symbol.SetSprite("L");
			switcher++;
			break;
		case 8:
			symbol.SetSprite("m");
			switcher++;
			break;
		case 9:
			symbol.SetSprite("R");
			switcher++;
			break;
		case 10:
			symbol.SetSprite("x");
			switcher++;
			break;
		case 11:
			symbol.SetSprite("y");
			switcher = 0;
			break;
		}
		// The check runs after the sprite change so the controller reads the new sprite id.
		symbolController.CheckCode ();
	}
}
