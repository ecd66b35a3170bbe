/*
 * One selectable paint: a click toggles it, fading its own sprite and activeValve in or out.
 * Activating it asks the controller to switch the other paints off.
 */
using DG.Tweening;
using UnityEngine;

public class Door083Paint : MonoBehaviour
{
	public Color color;

	public GameObject activeValve;

	public Door083Controller controller;

	public TutorialStar star;

	private GameManager gameManager;

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public bool IsActive { get; private set; }

	public void ClickPaint()
	{
		AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
		if (!IsActive)
		{
			ActivePaint();
		}
		else
		{
			DeactivePaint();
		}
	}

	public void ActivePaint()
	{
		star.Complete();
		LeanTween.alpha(gameObject, 1f, 0.3f);
		LeanTween.alpha(activeValve, 1f, 0.3f);
		// The paint passes itself so the controller skips it.
		controller.DeactivePaints(this);
		IsActive = true;
	}

	public void DeactivePaint()
	{
		IsActive = false;
		LeanTween.alpha(gameObject, 0f, 0.3f);
		LeanTween.alpha(activeValve, 0f, 0.3f);
	}
}
