/*
 * Lets the player drag a butterfly with a finger and drop it into a lamp. A press subscribes the
 * per-frame drag handler to the UI manager's input update, and a release or a successful drop
 * unsubscribes it. Each drag frame moves the butterfly under the touch and tests its distance to
 * the lamp. A drop within range locks the butterfly in, advances the tutorial through the shared
 * controller, and plays a settle animation. A release anywhere else tweens the butterfly back to
 * where it started.
 */
using UnityEngine;

public class Door015Butterfly : tk2dUIBaseItemControl {

	public tk2dUIManager uiManager;
	/// <summary>
	/// World-space gap between the object and the touch point, captured on press so the butterfly
	/// keeps its grip point instead of jumping its centre to the finger.
	/// </summary>
	Vector3 offset = Vector3.zero;
	/// <summary>
	/// True while UpdateBtnPosition is subscribed to OnInputUpdate; the guards on it keep the
	/// handler from being added or removed twice.
	/// </summary>
	bool isBtnActive = false;
	GameManager gameManager;
	public RoomController controller;
	/// <summary>
	/// Local position captured in Start; a release outside the lamp tweens back here.
	/// </summary>
	Vector2 startPos;
	public GameObject lamp;
	public GameObject glow;
	/// <summary>
	/// Once true, release no longer sends the butterfly home, and the controller counts it as
	/// placed.
	/// </summary>
	public bool inLamp;
	public Door015ButterflyController buttController;
	public TutorialStar star;

	void Start(){
		gameManager = GameManager.Instance;
		startPos = transform.localPosition;
	}

	void OnEnable() {
		if (uiItem) {
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}

	/// <summary>
	/// Drops the drag subscription too, so a butterfly disabled mid-drag leaves no handler on the
	/// UI manager; Instance__NoCreate is checked for null before the manager is touched.
	/// </summary>
	void OnDisable() {
		if (uiItem) {
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}

		if (isBtnActive) {
			if (tk2dUIManager.Instance__NoCreate != null) {
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
            }
			isBtnActive = false;
		}
	}

    void UpdateBtnPosition() {
        Vector3 newPos = CalculateNewPos();
        newPos.z = transform.position.z;
        transform.position = newPos;


		// Only x and y of the two local positions are compared, so a 0.3 unit gap in the plane
		// counts as a hit whatever the depth.
		if (Vector2.Distance(transform.localPosition, lamp.transform.localPosition) < 0.3f) {
			inLamp = true;
			buttController.Tutorial ();
			star.Complete ();
			// The collider is switched off so a placed butterfly can no longer be pressed and
			// dragged out again.
			GetComponent<Collider>().enabled = false;
			// inLamp is already true here, so this call only ends the drag and skips the return
			// tween.
			ButtonRelease ();
			AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
			// Lifts the butterfly to 0.2 above the lamp, then shrinks it to 0.3 scale and drops it
			// to a random spot around the lamp.
			LeanTween.moveLocal (gameObject, new Vector2 (lamp.transform.localPosition.x, lamp.transform.localPosition.y + 0.2f), 0.2f)
				.setEase (LeanTweenType.easeInOutQuad)
				.setOnComplete (delegate {
					LeanTween.scale (gameObject, new Vector2 (0.3f, 0.3f), 0.2f)
						.setEase (LeanTweenType.easeInOutQuad);
					LeanTween.moveLocalY (gameObject, lamp.transform.localPosition.y - Random.Range(0.35f, 0.1f), 0.3f)
						.setEase (LeanTweenType.easeInOutQuad);
					LeanTween.moveLocalX (gameObject, lamp.transform.localPosition.x + Random.Range (-0.05f, 0.06f), 0.3f)
						.setEase (LeanTweenType.easeInOutQuad);
					// Each placed butterfly raises the glow alpha by 0.25 from its current value,
					// so the glow brightens once per butterfly.
					LeanTween.alpha (glow, glow.GetComponent<tk2dSprite> ().color.a + 0.25f, 0.5f)
						.setEase (LeanTweenType.easeInOutQuad);
				});
		}
    }

    /// <summary>
    /// Projects the touch onto the object's own depth plane, so the screen point maps to the world
    /// position the object would occupy at its z.
    /// </summary>
    Vector3 CalculateNewPos() {
        Vector2 touchPos = uiItem.Touch.position;

        Camera uiCamera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 newPos = uiCamera.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, transform.position.z - uiCamera.transform.position.z));

        // don't interfere with z value
        newPos.z = transform.position.z;
        // Adds the grip offset; on press it is zero, so the raw touch point comes back.
        newPos += offset;

        return newPos;
    }

    /// <summary>
    /// Zeroes the offset before sampling the touch, then stores object minus touch. With the object
    /// at (1, 0) and the touch at (1.2, 0), offset becomes (-0.2, 0), and the first drag frame
    /// leaves the object in place.
    /// </summary>
    public void ButtonDown() {
        if (!isBtnActive) {
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        }
		AudioSource.PlayClipAtPoint (gameManager.sndTouch, Camera.main.transform.position);
        isBtnActive = true;
        offset = Vector3.zero;
        Vector3 newPos = CalculateNewPos();
        offset = transform.position - newPos;
    }

    /// <summary>
    /// Ends the drag; outside the lamp, the tutorial hint is reset to 0 and the butterfly flies
    /// home over one second before the tutorial state is recomputed.
    /// </summary>
    public void ButtonRelease() {
		if (isBtnActive) {
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		isBtnActive = false;
        
		if (!inLamp) {
            controller.tutorialAnimator.SetInteger("State", 0);
			AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
			LeanTween.moveLocal (gameObject, startPos, 1f)
				.setEase (LeanTweenType.easeInOutQuad)
				.setOnComplete (delegate {
					buttController.Tutorial();
				});
		}
	}
}
