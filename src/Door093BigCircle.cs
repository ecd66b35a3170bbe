/*
 * Runs a rotating-circle puzzle: the big circle and each small Door093Circle step through three
 * angles on click, and after each rotation CheckCircles tests whether the big circle and the first
 * three small circles are back at state 0. When they are, the colliders are switched off and the
 * lights fade in. OpenThisDoor then fades the puzzle out, opens the room door and records progress
 * in PlayerPrefs.
 */
using UnityEngine;

public class Door093BigCircle : MonoBehaviour 
{
	public int circleState;
	public Collider door;
	
	public Door093Circle[] circles;
	public GameObject[] lights;
	public GameObject mainLight;

	public RoomController controller;
	
	public TutorialStar starBtn;

	private GameManager gameManager;
	private bool isActive;

	/// <summary>
	/// On the first frame the room is active, this shows the tutorial stars; isActive keeps it from
	/// running again.
	/// </summary>
	void Update()
	{
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive=true;
			starBtn.Show();
			for(int a=0;a<circles.Length;a++)
			{
				circles[a].star.Show();
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void RotateCircle()
	{
		// The collider stays off while the 0.7 s tween runs and is turned back on in its callback,
		// so clicks cannot stack rotations. States go 0→1→2→0 with Z targets 241, 121 and 0.
		door.enabled = false;
		starBtn.Complete();
		AudioSource.PlayClipAtPoint(gameManager.sndClick2,Camera.main.transform.position);
		switch(circleState)
		{
		case 0:LeanTween.rotateZ(gameObject,241f,0.7f).setOnComplete(()=>{door.enabled=true;CheckCircles();});circleState+=1;break;
		case 1:LeanTween.rotateZ(gameObject,121f,0.7f).setOnComplete(()=>{door.enabled=true;CheckCircles();});circleState+=1;break;
		case 2:LeanTween.rotateZ(gameObject,0f,0.7f).setOnComplete(()=>{door.enabled=true;CheckCircles();});circleState=0;break;
		}
	}

	public void CheckCircles()
	{
		if(circleState==0 && circles[0].circleState==0 && circles[1].circleState==0 && circles[2].circleState==0)
		{
			door.enabled = false;
			for(int a=0;a<circles.Length;a++)
			{
				circles[a].GetComponent<Collider>().enabled = false;
				LeanTween.alpha(lights[a],1f,0.5f);
			}
			AudioSource.PlayClipAtPoint(gameManager.sndElectricity,Camera.main.transform.position);
			// The door opens 0.5 s after the main light has finished fading in.
			LeanTween.alpha(mainLight,1f,0.5f).setOnComplete(()=>{Invoke("OpenThisDoor",0.5f);});
		}
	}

	private void OpenThisDoor()
	{
		LeanTween.alpha(mainLight,0f,0.8f);
		LeanTween.alpha(gameObject,0f,0.8f);
		for(int a=0;a<circles.Length;a++)
		{
			LeanTween.alpha(lights[a],0f,0.8f);
			LeanTween.alpha(circles[a].gameObject,0f,0.8f);
		}
		
		controller.OpenDoor();
		
		if(PlayerPrefs.GetInt("LastOpenedRoomID",1)<94)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID",94);
		}
		PlayerPrefs.SetInt("Room094State",1);
		PlayerPrefs.Save();
		this.enabled=false;
	}
}
