/*
 * A keypad button for the Door094 code: a click completes its optional star and fades the sprite
 * fully in over 0.2 s. Only after that does it send its value to PutValue.
 */
using UnityEngine;

public class Door094Button : MonoBehaviour 
{

	public string value;
	public Door094Controller buttonController;
	public TutorialStar star;
	private GameManager gameManager;

	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickButton()
	{
		if(star!=null)
		{
			star.Complete();
		}
		AudioSource.PlayClipAtPoint(gameManager.sndClick2,Camera.main.transform.position);
		LeanTween.alpha(gameObject,1f,0.2f).setOnComplete(()=>{buttonController.PutValue(value);});
	}
}
