/*
 * The exit door of the Door097 rooms: its star shows at Start. Clicking while the door is closed
 * with the Key item active consumes the key and moves the room under the room controller. It then
 * opens the door and disables the back arrow.
 */
using UnityEngine;

public class Door097OpenDoor : MonoBehaviour 
{
	
	private GameManager gameManager;
	
	public RoomController controller;
	
	public Collider backArrow;
	public GameObject room;
	
	public TutorialStar starExit;
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		starExit.Show();
	}
	
	public void ClickDoor()
	{
		if(gameManager.GetDoorState()==DoorStates.CLOSED)
		{
			PickedItem activeItem = gameManager.GetInventoryController().GetActiveItem();
			if(activeItem!=null && activeItem.name.Equals("Key"))
			{
				starExit.Complete();
				
				room.transform.parent = controller.transform;
				gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
				
				OpenThisDoor();
				backArrow.enabled = false;
			}
		}
	}
	
	private void OpenThisDoor()
	{
		controller.OpenDoor();
		
		// LastOpenedRoomID is only raised, never lowered, before the state is saved and the
		// component is disabled.
		if(PlayerPrefs.GetInt("LastOpenedRoomID",1)<98)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID",98);
		}
		PlayerPrefs.SetInt("Room098State",1);
		PlayerPrefs.Save();
		this.enabled=false;
	}
}
