/*
 * Treats each stone as one input of a sequence puzzle. A click sends the stone's value to the
 * controller, completes its optional star, and toggles between this sprite and its sub-stone.
 * switcher tracks which of the two is visible. Reset restores the stone to visible and clickable
 * after a wrong sequence.
 */
using UnityEngine;

public class Door016Stone : MonoBehaviour {

	GameManager gameManager;
	int switcher;
	public string value;
	public GameObject subStone;
	public Door016StoneController stoneController;

	public TutorialStar star;

	void Start(){
		gameManager = GameManager.Instance;
	}

	public void ClickStone(){
		stoneController.PutValue (value);
		if (star != null) {
			star.Complete ();
		}
		AudioSource.PlayClipAtPoint (gameManager.sndWater, Camera.main.transform.position);
		// switcher only takes the values 0 and 1, so each click alternates between fading the
		// stone out and fading it back in.
		switch (switcher) {
		case 0:
			LeanTween.alpha (gameObject, 0, 0.3f)
				.setEase (LeanTweenType.easeInOutQuad);
			LeanTween.alpha (subStone, 1, 0.2f)
				.setEase (LeanTweenType.easeInOutQuad);
			switcher++;
			break;
		case 1:
			LeanTween.alpha (gameObject, 1, 0.2f)
				.setEase (LeanTweenType.easeInOutQuad);
			LeanTween.alpha (subStone, 0, 0.3f)
				.setEase (LeanTweenType.easeInOutQuad);
			switcher = 0;
			break;
		}
	}

	/// <summary>
	/// Also re-enables the collider that the controller's Wrong turned off.
	/// </summary>
	public void Reset(){
		LeanTween.alpha (gameObject, 1, 0.2f);
		LeanTween.alpha (subStone, 0, 0.3f);
		switcher = 0;
		GetComponent<Collider> ().enabled = true;
	}
}
