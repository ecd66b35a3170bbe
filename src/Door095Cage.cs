/*
 * A lever-like cage part dragged by the pointer: OnClick starts tracking and Update turns it
 * toward the mouse within clamped limits. OnRelease either fires the blow sequence that opens the
 * door or eases the part back to zero. On the first active frame it also shows the stars.
 */
using UnityEngine;

public class Door095Cage : MonoBehaviour 
{
	public GameObject openedDoor;
	public RoomController controller;
	
	public ParticleSystem blowLegs;
	
	public PickedItem[] items;
	public TutorialStar[] stars;
	public TutorialStar starCage;
	
	private bool isUsed;
	
	private GameManager gameManager;
	
	private bool isActive;
	
	// Update is called once per frame
	void Update () 
	{
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive=true;
			for(int a=0;a<stars.Length;a++)
			{
				stars[a].Show();
			}
			starCage.Show();
			// The handlers are added once, guarded by isActive. items and stars need at least
			// three entries.
			items[0].OnPickup += ()=>{stars[0].Complete();};
			items[1].OnPickup += ()=>{stars[1].Complete();};
			items[2].OnPickup += ()=>{stars[2].Complete();};
		}
		if(isUsed)
		{
			Vector3 mousePos = Input.mousePosition;
			mousePos = Camera.main.ScreenToWorldPoint(mousePos);
			// Vector2.Angle is unsigned (0–180), so the next line uses the mouse height to choose
			// angle+90 or 90−angle. Negative results read back from localEulerAngles as 270–360.
			float angle = Vector2.Angle(Vector2.right,(mousePos-transform.position));
			transform.localEulerAngles = new Vector3(0,0,angle);
			transform.localEulerAngles = new Vector3(0,0,transform.position.y<mousePos.y?angle+90:-angle+90);
			// Clamp: below 250 goes to 0, 250–330 goes to 330, and 330 and above is kept. For
			// example, a mouse below and left at 100° gives −10, read as 350 and kept; at 150° it
			// gives 300, which is pushed to 330.
			if(transform.localEulerAngles.z>=0)
			{
				if(transform.localEulerAngles.z<250)
					transform.localEulerAngles = new Vector3(0,0,0);
				else if(transform.localEulerAngles.z<330)
					transform.localEulerAngles = new Vector3(0,0,330);
			}
			else if(transform.localEulerAngles.z<330)
				transform.localEulerAngles = new Vector3(0,0,330);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void OnClick()
	{
		isUsed=true;
		starCage.Complete();
	}
	
	public void OnRelease()
	{
		isUsed=false;
		
		// After the clamp in Update, a dragged angle reaches this window only between 330 and 340.
		if(transform.localEulerAngles.z>=300 && transform.localEulerAngles.z<=340)
		{
			LeanTween.rotateZ(gameObject,20,0.4f).setEase(LeanTweenType.easeOutExpo).setOnComplete(
			()=>{
				AudioSource.PlayClipAtPoint(gameManager.sndBlow,Camera.main.transform.position);
				blowLegs.Play();
				LeanTween.rotateZ(gameObject,0,0.4f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.alpha(openedDoor,1f,0.8f);
				OpenThisDoor();
				GetComponent<Collider>().enabled=false;
			});	
		}
		else
		{
			LeanTween.rotateZ(gameObject,0,(360-transform.localEulerAngles.z)/13).setEase(LeanTweenType.easeOutExpo);
		}
	}

	private void OpenThisDoor()
	{
		controller.OpenDoor();
		
		if(PlayerPrefs.GetInt("LastOpenedRoomID",1)<96)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID",96);
		}
		PlayerPrefs.SetInt("Room096State",1);
		PlayerPrefs.Save();
		this.enabled=false;
	}
}
