/*
 * A clickable lever that passes its value to the room's Door044LeverController. It then
 * cross-fades two objects to show the pulled-down sprite and back.
 */
using UnityEngine;

public class Door044Lever : MonoBehaviour {
	
	public GameObject downLever;
	public RoomController controller;
	public string value;
	public TutorialStar star;
	private GameManager gameManager;
	
	void Start () 
	{
		gameManager = GameManager.Instance;
	}
	
	public void ClickLever()
	{
		star.Complete();
		
		controller.GetComponent<Door044LeverController>().PutValue(value);
		AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);		
		// The collider stays off until the 0.5 s cross-fade ends, so one pull can't be counted
		// twice.
		GetComponent<Collider>().enabled = false;	
		
		LeanTween.alpha(gameObject, 0f, 0.25f);
		LeanTween.alpha(downLever, 1f, 0.25f).setOnComplete(() => {
			LeanTween.alpha(gameObject, 1f, 0.25f);
			LeanTween.alpha(downLever, 0f, 0.25f).setOnComplete(() => {
				GetComponent<Collider>().enabled = true;
			});
		});	
	}
}
