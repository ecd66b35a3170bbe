/*
 * Animates a butterfly by cross-fading between this sprite and another one in an endless loop. Fly
 * runs one fade direction, Delay waits, flips switcher, and calls Fly again. isAlike gives fixed
 * pauses, while other butterflies pause for random times. MoveButterfly flies it to posTo and
 * hides it.
 */
using UnityEngine;

public class Door018Butterfly : MonoBehaviour {

	int switcher;
	public GameObject but;
	public float alpha;

	public bool isAlike;
	public Vector3 posTo;

	void Start(){
		Fly ();
	}

	/// <summary>
	/// Case 0 hides this sprite and shows the other one at the alpha value; case 1 swaps them back.
	/// </summary>
	void Fly(){
		switch (switcher) {
		case 0:
			LeanTween.alpha (this.gameObject, 0, 0.4f);
			LeanTween.alpha (but, alpha, 0.4f)
				.setOnComplete (delegate {
					if(isAlike){
						Invoke("Delay", 0.4f);
					} else {
						Invoke("Delay", Random.Range(0.3f, 0.7f));
					}
				});
			break;
		case 1:
			LeanTween.alpha (this.gameObject, alpha, 0.3f);
			LeanTween.alpha (but, 0, 0.4f)
				.setOnComplete (delegate {
					if(isAlike){
						Invoke("Delay", 0.2f);
					} else {
						Invoke("Delay", Random.Range(0.2f, 0.5f));
					}
				});
			break;
		}
	}

	/// <summary>
	/// Flips switcher between 0 and 1 before the next Fly, which keeps the loop alternating.
	/// </summary>
	void Delay(){
		if (switcher == 0) {
			switcher++;
		} else {
			switcher = 0;
		}
		Fly ();
	}

	public void MoveButterfly(){
		LeanTween.moveLocal (gameObject, posTo, 2f)
			.setEase (LeanTweenType.easeInOutQuad)
			.setOnComplete (delegate {
				// Deactivating the object at the end of the two-second move ends its part in the
				// scene.
				this.gameObject.SetActive(false);
			});
	}
}
