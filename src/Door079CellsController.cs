/*
 * Coordinates room 79's cells. It shows their tutorial stars once the room becomes active and
 * tells cells whether any of them is selected. After each gem move it checks the target layout.
 * When the layout is solved, it disables every cell, fades the hideItems, and one second later
 * opens the door and saves progress toward room 80.
 */
using UnityEngine;

public class Door079CellsController : MonoBehaviour
{
    public Door079Cell [] cells;
    public RoomController controller;
    public GameObject [] hideItems;
    private bool isActive;


    void Update()
    {
        if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            for (int i = 0; i < cells.Length; i++ )
            {
                if (cells[i].star != null)
                {
                    cells[i].star.Show();
                }
            }
        }
    }


	public bool IsNotPressed()
    {
        // Returns true only when the loop reaches the last index without finding a pressed cell.
        // An empty array falls through and returns false.
        for(int i =0; i < cells.Length; i++)
        {
            if(cells[i].isPressed)
            {
                return false;
            }
            else if(i >= cells.Length - 1)
            {
                return true;
            }
        }
        return false;
    }

    public void CheckPuzzle()
    {
        // The solution requires gems named "Red" in cells 1 and 7 and "Green" in cells 3 and 5,
        // with the other cells not checked. The array needs at least eight entries.
        if(cells[1].gem != null && cells[1].gem.name.Equals("Red") 
            &&cells[3].gem != null && cells[3].gem.name.Equals("Green") 
            && cells[5].gem != null && cells[5].gem.name.Equals("Green")
            && cells[7].gem != null && cells[7].gem.name.Equals("Red"))
        {
            for(int i =0; i< cells.Length;i++)
            {
                cells[i].GetComponent<Collider>().enabled = false;
            }
            foreach(var item in hideItems)
            {
                LeanTween.alpha(item, 0, 0.5f);
            }
            Invoke("OpenThisDoor", 1);
        }
    }

    void OpenThisDoor()
    {
        controller.OpenDoor();
        // Progress only moves forward: a stored 79 becomes 80, and a higher value is kept.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 80)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 80);
        }
        PlayerPrefs.SetInt("Room080State", 1);
        PlayerPrefs.Save();
        enabled = false;
    }

}
