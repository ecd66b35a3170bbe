/*
 * Handles clicks on the cage while the door is closed. Using Brick1, Brick2 or Brick3 from the
 * inventory consumes it and fades the matching brick in, in any order. Clicking with no active
 * item once all three bricks show swaps this object for the closed cage door and enables the cage
 * collider.
 */
using UnityEngine;

public class Door095CageRocks : MonoBehaviour 
{
	public GameObject brick1;
	public GameObject brick2;
	public GameObject brick3;
	
	public GameObject closedCageDoor;
	
	private GameManager gameManager;
	
	public Collider cage;
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickCage()
	{
		if(gameManager.GetDoorState()==DoorStates.CLOSED)
		{
			PickedItem activeItem = gameManager.GetInventoryController().GetActiveItem();
			// An item with any other name falls through every branch and does nothing.
			if(activeItem!=null && activeItem.name.Equals("Brick1"))
			{
				gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
				AudioSource.PlayClipAtPoint(gameManager.sndTick,Camera.main.transform.position);
				LeanTween.alpha(brick1,1,0.5f);
			}
			else
			{
				if(activeItem!=null && activeItem.name.Equals("Brick2"))
				{
					gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
					AudioSource.PlayClipAtPoint(gameManager.sndTick,Camera.main.transform.position);
					LeanTween.alpha(brick2,1,0.5f);
				}
				else
				{
					if(activeItem!=null && activeItem.name.Equals("Brick3"))
					{
						gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
						AudioSource.PlayClipAtPoint(gameManager.sndTick,Camera.main.transform.position);
						LeanTween.alpha(brick3,1,0.5f);
					}
					else
					{
						if(activeItem==null)
						{
							// A brick counts as placed once its sprite alpha is above zero, so one
							// still fading in already counts.
							if(brick1.GetComponent<tk2dSprite>().color.a>0)
							{
								if(brick2.GetComponent<tk2dSprite>().color.a>0)
								{
									if(brick3.GetComponent<tk2dSprite>().color.a>0)
									{
										AudioSource.PlayClipAtPoint(gameManager.sndTouch,Camera.main.transform.position);
										LeanTween.alpha(gameObject,0f,0.5f);
										LeanTween.alpha(closedCageDoor,1f,0.5f).setOnComplete(()=>{cage.enabled=true;});
										// The cage collider is only enabled after the 0.5 s door
										// fade completes.
										GetComponent<Collider>().enabled = false;
										this.enabled=false;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
