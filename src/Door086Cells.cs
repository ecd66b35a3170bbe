/*
 * Opens the room's door once every shield is placed: Update shows each shield's tutorial star the
 * first time the room is active, and Door086Shield calls CheckShields after disabling a placed
 * shield's collider.
 */
using UnityEngine;

public class Door086Cells : MonoBehaviour
{
    public GameObject[] cells;
    public Collider[] shields;
    public RoomController controller;
    bool isActive;

    void Update()
    {
        if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            for (int i = 0; i < shields.Length; i++)
            {
                shields[i].GetComponent<Door086Shield>().star.Show();
            }
        }
    }

    public void CheckShields()
    {
        for (int i = 0; i < shields.Length; i++)
        {
            // An enabled collider marks an unplaced shield; with no shields the door never opens.
            if (shields[i].enabled)
            {
                break;
            }
            else if (i == shields.Length - 1)
            {
                OpenThisDoor();
            }
        }
    }

    void OpenThisDoor()
    {
        controller.OpenDoor();
        // Raises the stored ID (1 if unset) to 87 but never lowers it.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 87)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 87);
        }
        PlayerPrefs.SetInt("Room087State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
