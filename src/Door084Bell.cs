/*
 * A bell whose five faces are cycled by swiping and rung by tapping. Left and right swipes step
 * switcher through 0 to 4, wrapping at both ends, and two stacked sprites cross-fade to the new
 * face. A release within 0.2 world units of the press counts as a tap and sends the current face's
 * digit to Door084BellController.
 */
using DG.Tweening;
using UnityEngine;

public class Door084Bell : tk2dUIBaseItemControl
{
	public tk2dSprite firstPic;

	public tk2dSprite secondPic;

	public Door084BellController bellController;

	private GameManager gameManager;

	private Vector2 prePos;

	private int switcher;

	private string value = "1";

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ButtonDown()
	{
		AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	public void ButtonRelease()
	{
		AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
		Vector2 releasePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Vector2.Distance(prePos, releasePos) > 0.2f)
		{
			float angle = Vector2.Angle(releasePos - prePos, Vector2.right);
			// The cross product's z is minus the swipe's y, so downward swipes are folded into 180
			// to 360 degrees.
			if (Vector3.Cross(releasePos - prePos, Vector2.right).z > 0f)
			{
				angle = 360f - angle;
			}
			MoveItem(angle);
		}
		else
		{
			AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
			AudioSource.PlayClipAtPoint(gameManager.sndCrystal, Camera.main.transform.position);
			bellController.PutValue(value);
		}
	}

	private void MoveItem(float angle)
	{
		if (angle < 135f && angle >= 45f)
		{
		}
		else if (angle < 225f && angle >= 135f)
		{
			// A left swipe steps back with wrap, so 0 goes to 4.
			if (switcher == 0)
			{
				switcher = 4;
			}
			else
			{
				switcher--;
			}
			ChangePic();
		}
		else
		{
			if (angle < 315f && angle >= 225f)
			{
				return;
			}
			// Down swipes (225 to 315) return here; right swipes step forward, and 4 wraps to 0.
			if (switcher == 4)
			{
				switcher = 0;
			}
			else
			{
				switcher++;
			}
			ChangePic();
		}
	}

	private void ChangePic()
	{
		GetComponent<Collider>().enabled = false;
		switch (switcher)
		{
		case 0:
			CheckPicActive("Bell_Face_1");
			break;
		case 1:
			CheckPicActive("Bell_Face_2");
			break;
		case 2:
			CheckPicActive("Bell_Face_3");
			break;
		case 3:
			CheckPicActive("Bell_Face_4");
			break;
		case 4:
			CheckPicActive("Bell_Face_5");
			break;
		}
	}

	private void CheckPicActive(string picName)
	{
		// Whichever sprite is fully transparent gets the new face and fades in while the other
		// fades out, so the two alternate. The collider returns after the fade.
		if (firstPic.color.a <= 0f)
		{
			firstPic.SetSprite(picName);
			LeanTween.alpha(firstPic.gameObject, 1f, 0.3f);
			LeanTween.alpha(secondPic.gameObject, 0f, 0.3f).setOnComplete(() =>
			{
				GetComponent<Collider>().enabled = true;
			});
		}
		else
		{
			secondPic.SetSprite(picName);
			LeanTween.alpha(firstPic.gameObject, 0f, 0.3f);
			LeanTween.alpha(secondPic.gameObject, 1f, 0.3f).setOnComplete(() =>
			{
				GetComponent<Collider>().enabled = true;
			});
		}
		// Index 10 is the digit in "Bell_Face_N", so "Bell_Face_3" gives "3". A tap before any
		// swipe sends the first face's "1".
		value = picName.Substring(10, 1);
	}
}
