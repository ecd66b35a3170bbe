/*
 * A small circle of the Door093 puzzle: each click turns it to the next of three local Z angles,
 * then asks the big circle to recheck the whole puzzle.
 */
using UnityEngine;

public class Door093Circle : MonoBehaviour 
{
	public int circleState;
	
	public Door093BigCircle circlesController;
	
	public TutorialStar star;

	private GameManager gameManager;

	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void RotateCircle()
	{
		// The collider is off until the 0.7 s tween completes, so a second click cannot start an
		// overlapping rotation. circleState goes 0→1→2→0 with angles 241, 121 and 0.
		GetComponent<Collider>().enabled=false;
		star.Complete();
		AudioSource.PlayClipAtPoint(gameManager.sndClick2,Camera.main.transform.position);
		switch(circleState)
		{
		case 0:LeanTween.rotateLocal(gameObject,new Vector3(0,0,241),0.7f).setOnComplete(()=>{GetComponent<Collider>().enabled=true;Check();});circleState+=1;break;
		case 1:LeanTween.rotateLocal(gameObject,new Vector3(0,0,121),0.7f).setOnComplete(()=>{GetComponent<Collider>().enabled=true;Check();});circleState+=1;break;
		case 2:LeanTween.rotateLocal(gameObject,Vector3.zero,0.7f).setOnComplete(()=>{GetComponent<Collider>().enabled=true;Check();});circleState=0;break;
		}
	}

	private void Check()
	{
		circlesController.CheckCircles();
	}
}
