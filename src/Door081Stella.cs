/*
 * A two-stage puzzle piece: the player first drags it vertically between bottomLimit and topLimit.
 * Once it passes topLimit it locks there and becomes a swipe target. While dragging,
 * UpdateBtnPosition is hooked to the tk2d manager's OnInputUpdate, and ButtonDown and
 * ButtonRelease add and remove that hook. At the top, a left or right swipe cross-fades between
 * firstPic and secondPic and sets isRightPic. When the fade ends, the piece asks
 * Door081StellaController to check both pieces.
 */
using DG.Tweening;
using UnityEngine;

public class Door081Stella : tk2dUIBaseItemControl
{
	public tk2dUIManager uiManager;

	/// <summary>
	/// True only while UpdateBtnPosition is subscribed to OnInputUpdate, so ButtonDown never
	/// subscribes twice and OnDisable knows whether to unsubscribe.
	/// </summary>
	private bool isBtnActive;

	private GameManager gameManager;

	private Vector3 offset = Vector3.zero;

	public float topLimit;

	public float bottomLimit;

	private bool isTop;

	private Vector2 prePos;

	private int switcher;

	public GameObject firstPic;

	public GameObject secondPic;

	public bool isRightPic;

	public Door081StellaController stellesController;

	public TutorialStar star;

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	private void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}

	private void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
		if (isBtnActive)
		{
			if (tk2dUIManager.Instance__NoCreate != null)
			{
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			}
			isBtnActive = false;
		}
	}

	private void UpdateBtnPosition()
	{
		Vector3 newPos = CalculateNewPos();
		newPos.x = transform.localPosition.x;
		newPos.z = transform.localPosition.z;
		transform.localPosition = newPos;
		// ButtonRelease runs before isTop is set, so it still takes its drag branch and removes
		// this handler, and later input frames no longer move the piece.
		if (transform.localPosition.y > topLimit)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, topLimit, transform.localPosition.z);
			ButtonRelease();
			isTop = true;
			// The finger that reached the top is where a swipe would start, so lifting it is a tap.
			prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		else if (transform.localPosition.y < bottomLimit)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, bottomLimit, transform.localPosition.z);
		}
	}

	private Vector3 CalculateNewPos()
	{
		Vector2 touchPos = uiItem.Touch.position;
		Camera uiCamera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
		Vector3 result = uiCamera.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, transform.localPosition.z - uiCamera.transform.localPosition.z));
		result.z = transform.localPosition.z;
		result += offset;
		return result;
	}

	public void ButtonDown()
	{
		if (!isTop)
		{
			if (!isBtnActive)
			{
				tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
			}
			star.Complete();
			isBtnActive = true;
			// Offset is zeroed first so CalculateNewPos returns the raw touch point, and
			// subtracting that point keeps the piece from jumping under the finger. Example: piece
			// at y 1.0 and touch at y 0.7 give an offset y of 0.3.
			offset = Vector3.zero;
			Vector3 newPos = CalculateNewPos();
			offset = transform.localPosition - newPos;
			AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		}
		else
		{
			AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
			prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}

	public void ButtonRelease()
	{
		if (!isTop)
		{
			if (isBtnActive)
			{
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			}
			isBtnActive = false;
		}
		else
		{
			AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
			Vector2 releasePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (Vector2.Distance(prePos, releasePos) > 0.2f)
			{
				// Vector2.Angle only gives 0 to 180, and the cross product's z is minus the
				// swipe's y, so downward swipes are folded into 180 to 360. Example: a swipe of
				// (-1, -0.2) gives 168.7 and z 0.2, so the angle is 191.3, a left swipe.
				float angle = Vector2.Angle(releasePos - prePos, Vector2.right);
				if (Vector3.Cross(releasePos - prePos, Vector2.right).z > 0f)
				{
					angle = 360f - angle;
				}
				MoveItem(angle);
			}
		}
	}

	private void MoveItem(float angle)
	{
		if (angle < 135f && angle >= 45f)
		{
		}
		else if (angle < 225f && angle >= 135f)
		{
			NextPic();
		}
		else
		{
			if (angle < 315f && angle >= 225f)
			{
				return;
			}
			NextPic();
		}
	}

	private void NextPic()
	{
		// The collider stays off for the 0.3 second fade so no touch can start a second switch,
		// and CheckStelles runs only after the fade.
		GetComponent<Collider>().enabled = false;
		switch (switcher)
		{
		case 0:
			LeanTween.alpha(firstPic, 0f, 0.3f);
			LeanTween.alpha(secondPic, 1f, 0.3f).setOnComplete(() =>
			{
				GetComponent<Collider>().enabled = true;
				stellesController.CheckStelles();
			});
			switcher++;
			isRightPic = true;
			break;
		case 1:
			LeanTween.alpha(firstPic, 1f, 0.3f);
			LeanTween.alpha(secondPic, 0f, 0.3f).setOnComplete(() =>
			{
				GetComponent<Collider>().enabled = true;
				stellesController.CheckStelles();
			});
			switcher = 0;
			isRightPic = false;
			break;
		}
	}
}
