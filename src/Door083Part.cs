/*
 * A paintable piece: about a second after room 83 becomes active, it turns white and enables its
 * MeshCollider. A click takes the active paint's colour and asks the controller to check all
 * parts.
 */
using UnityEngine;

public class Door083Part : MonoBehaviour
{
	public Door083Controller controller;

	private GameManager gameManager;

	private bool isActive;

	public Color validColor;

	private void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	private void Update()
	{
		if (gameManager.GetActiveRoomId() == 83 && !isActive)
		{
			Invoke("Active", 1f);
		}
	}

	private void Active()
	{
		isActive = true;
		gameObject.GetComponent<tk2dSprite>().color = Color.white;
		GetComponent<MeshCollider>().enabled = true;
	}

	public void OnClick()
	{
		for (int i = 0; i < controller.paints.Length; i++)
		{
			// Only an active paint whose colour differs from the current one recolours the part,
			// so a repeat click with the same colour plays no sound and skips the check.
			if (controller.paints[i].IsActive && controller.paints[i].color != GetComponent<tk2dSprite>().color)
			{
				AudioSource.PlayClipAtPoint(gameManager.sndPaint, Camera.main.transform.position);
				GetComponent<tk2dSprite>().color = controller.paints[i].color;
				controller.CheckParts();
			}
		}
	}

	public bool IsValidColor()
	{
		if (GetComponent<tk2dSprite>().color == validColor)
		{
			return true;
		}
		return false;
	}
}
