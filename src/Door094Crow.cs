/*
 * Plays the crow sound at the main camera's position when it is clicked.
 */
using UnityEngine;

public class Door094Crow : MonoBehaviour 
{
	private GameManager gameManager;
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	public void ClickCrow()
	{
		AudioSource.PlayClipAtPoint(gameManager.sndCrow,Camera.main.transform.position);
	}
}
