/*
 * A combination lock that must be solved three times: each correct code fades one petal, hides the
 * lock and moves from validPassword to pass2, then pass3. After the third, the button collider is
 * enabled and the door and wheel colliders are disabled. HideLock slides the lock away and resets
 * every number.
 */
using UnityEngine;

public class Door098LockController : MonoBehaviour 
{
	public RoomController controller;
	
	public Door098Number[] numbers;
	public string validPassword;
	public string pass2;
	public string pass3;
	
	public GameObject[] petal;
	
	public Collider button;
	public Collider door;
	public Collider wheel;
	
	public TutorialStar starLock;
	public TutorialStar starWheel;
	public TutorialStar starBtn;
	
	private GameManager gameManager;
	private bool firstIsCorrect;
	private bool secondIsCorrect;
	
	private bool isActive;
	
	void Update()
	{
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive=true;
			starLock.Show();
			starWheel.Show();
			starBtn.Show();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void ShowLock()
	{
		starLock.Complete();
		AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory,Camera.main.transform.position);
		LeanTween.moveLocalY(gameObject,0,1).setOnComplete(()=>{GetComponent<Collider>().enabled=true;});
	}
	
	public void HideLock()
	{
		AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory,Camera.main.transform.position);
		LeanTween.moveLocalY(gameObject,6f,1).setOnComplete(()=>{
				for(int a=0;a<numbers.Length;a++)
				{
					// Resetting each number to switcher 1 with sprite "0" matches the digit+1 rule
					// that CheckCode uses.
					numbers[a].switcher=1;
					numbers[a].GetComponent<tk2dSprite>().SetSprite("0");
				}
			GetComponent<Collider>().enabled=false;
		});
	}

	public void CheckCode()
	{
		// Each of the three digits d must have switcher d+1, or 0 when d is 9; for "472" the
		// switchers must be 5, 8 and 3. validPassword needs at least three digit characters, or
		// Substring or int.Parse throws.
		if((1+int.Parse(validPassword.Substring(0,1))<=9?numbers[0].switcher==1+int.Parse(validPassword.Substring(0,1)):numbers[0].switcher==0) 
			&& (1+int.Parse(validPassword.Substring(1,1))<=9?numbers[1].switcher==1+int.Parse(validPassword.Substring(1,1)):numbers[1].switcher==0) 
			&& (1+int.Parse(validPassword.Substring(2,1))<=9?numbers[2].switcher==1+int.Parse(validPassword.Substring(2,1)):numbers[2].switcher==0))
		{
			if(!firstIsCorrect)
			{
				LeanTween.alpha(petal[0],0,0.3f);
				firstIsCorrect=true;
				validPassword = pass2;
			}
			else
			{
				if(!secondIsCorrect)
				{
					LeanTween.alpha(petal[1],0,0.3f);
					secondIsCorrect=true;
					validPassword = pass3;
				}
				else
				{
					if(secondIsCorrect)
					{
						LeanTween.alpha(petal[2],0,0.3f).setOnComplete(()=>{
							button.enabled = true;
							door.enabled = false;
							wheel.enabled = false;
						});
					}
				}
			}
			HideLock();
		}
	}

}
