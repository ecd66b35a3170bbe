using UnityEngine;

/// <summary>
/// The shelf of cells that the craft elements go back to, the cell the Key must be dropped on, and
/// the door.
/// </summary>
public class Door057Cells : MonoBehaviour
{
    public Door057Cell[] cells;

    /// <summary>
    /// Local position of the cell the Key must be dropped on; set in the scene.
    /// </summary>
    public Vector3 keyCellPos;

    public RoomController controller;

    /// <summary>
    /// The first cell that holds no item, or null when every cell is taken. The caller writes the
    /// item it sends there into the cell.
    /// </summary>
    public Door057Cell GetFreeCell()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].item == null)
            {
                return cells[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Frees the cell that holds this item, if any.
    /// </summary>
    public void RemoveFromCell(Door057Item item)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].item == item)
            {
                cells[i].item = null;
            }
        }
    }

    /// <summary>
    /// Turns off the colliders of the items lying in the cells, so nothing can be dragged once the
    /// Key is in place.
    /// </summary>
    public void SetOffColliders()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].item != null)
            {
                cells[i].item.GetComponent<Collider>().enabled = false;
            }
        }
    }

    public void OpenThisDoor()
    {
        controller.OpenDoor();
        // Progress is only raised, never lowered.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 58)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 58);
        }
        PlayerPrefs.SetInt("Room058State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
