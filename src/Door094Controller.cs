/*
 * Checks a code entered one button value at a time against validValue. A wrong prefix clears the
 * input and the button sprites, and a full match locks the buttons and opens the door.
 */
using UnityEngine;

public class Door094Controller : MonoBehaviour 
{
	public string validValue;
	private GameManager gameManager;
	
	public RoomController controller;
	public Collider[] buttons;
	
	private string currentValue;
	
	private bool isActive;
	
	/// <summary>
	/// On the first frame the room is active, this shows the stars of the buttons that have one,
	/// once.
	/// </summary>
	void Update()
	{
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive=true;
			for(int a=0;a<buttons.Length;a++)
			{
				if(buttons[a].GetComponent<Door094Button>().star!=null)
				{
					buttons[a].GetComponent<Door094Button>().star.Show();
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		currentValue = string.Empty;
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void PutValue(string value)
	{
		// The input must stay a prefix of validValue. With "312", entering "3" then "1" keeps
		// going and "2" completes the code. A "4" first, or anything past three characters, clears
		// the input and plays the error sound.
		currentValue+=value;
		if(currentValue.Length>validValue.Length)
		{
			currentValue = string.Empty;
			AudioSource.PlayClipAtPoint(gameManager.sndDz,Camera.main.transform.position);
			for(int a=0;a<buttons.Length;a++)
			{
				LeanTween.cancel(buttons[a].gameObject);
				buttons[a].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0);
			}
		}
		else
		{
			if(!validValue.Substring(0,currentValue.Length).Equals(currentValue))
			{
				currentValue = string.Empty;
				AudioSource.PlayClipAtPoint(gameManager.sndDz,Camera.main.transform.position);
				for(int a=0;a<buttons.Length;a++)
				{
					LeanTween.cancel(buttons[a].gameObject);
					buttons[a].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0);
				}
			}
			else
			{
				if(validValue.Equals(currentValue))
				{
					for(int a=0;a<buttons.Length;a++)
					{
						buttons[a].enabled = false;
					}
					OpenThisDoor();
				}
			}
		}
		
	}
	
	private void OpenThisDoor()
	{
		for(int a=0;a<buttons.Length;a++)
		{
			LeanTween.cancel(buttons[a].gameObject);
			buttons[a].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0);
		}
		
		controller.OpenDoor();
		
		// LastOpenedRoomID is only ever raised, so reopening an earlier room keeps later progress.
		if(PlayerPrefs.GetInt("LastOpenedRoomID",1)<95)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID",95);
		}
		PlayerPrefs.SetInt("Room095State",1);
		PlayerPrefs.Save();
		this.enabled=false;
	}
}
