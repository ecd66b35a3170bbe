/*
 * Owns the cells of the weight puzzle: GetCell finds a weight's cell by id, and CheckWeights lays
 * out every weight and ocular again. CheckPuzzle then opens the door once every ocular is valid.
 */
using UnityEngine;

public class Door096WeigthsController : MonoBehaviour 
{
	public Door096Cell[] cells;
	public RoomController controller;
	public GameObject switchLevelRegion;
	
	private bool isActive;
	
	void Update()
	{
		if(GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
		{
			isActive=true;
			for(int a=0;a<cells.Length;a++)
			{
				cells[a].weight.star.Show();
			}
		}
	}
	
	public int GetCell(Door096Weight weight)
	{
		// Matches by id and returns −1 if the weight is in no cell.
		for(int a=0;a<cells.Length;a++)
		{
			if(weight.id==cells[a].weight.id)
			{
				return a;
			}
		}
		return -1;
	}

	public void CheckWeights()
	{
		for(int a=0;a<cells.Length;a++)
		{
			cells[a].weight.MoveWeigth(cells[a].ocular);
		}
		CheckPuzzle();
	}

	private void CheckPuzzle()
	{
		// The loop breaks at the first invalid ocular, so reaching the last index means all of
		// them are valid.
		for(int a=0;a<cells.Length;a++)
		{
			if(!cells[a].ocular.isValid)
			{
				break;
			}
			else
			{
				if(a==cells.Length-1)
				{
					switchLevelRegion.transform.localPosition = new Vector3(0,-1.3f,-1);
					OpenThisDoor();
				}
			}
		}
	}

	private void OpenThisDoor()
	{
		for(int a=0;a<cells.Length;a++)
		{
			cells[a].weight.GetComponent<Collider>().enabled = false;
		}

		controller.OpenDoor();

		if(PlayerPrefs.GetInt("LastOpenedRoomID",1)<97)
		{
			PlayerPrefs.SetInt("LastOpenedRoomID",97);
		}
		PlayerPrefs.SetInt("Room097State",1);
		PlayerPrefs.Save();
		this.enabled=false;
	}
}
