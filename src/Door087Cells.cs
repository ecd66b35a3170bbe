/*
 * Tracks the rotation puzzle's slots and buttons and opens the door when the main slots hold the
 * target sprites. Door087Button disables the button colliders before moving parts and calls
 * ActiveColliders after, which re-enables them and runs CheckPuzzles; Update shows each button's
 * tutorial star once the room is active.
 */
using UnityEngine;

public class Door087Cells : MonoBehaviour
{
    public Door087Cell[] mainCells;
    public Door087Cell[] outerCells;
    public Collider[] buttons;
    public RoomController controller;
    bool isActive;

    void Update()
    {
        if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].GetComponent<Door087Button>().star.Show();
            }
        }
    }

    public void DeactiveColliders()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = false;
        }
    }

    public void ActiveColliders()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = true;
        }

        CheckPuzzles();
    }

    void CheckPuzzles()
    {
        // Solved when mainCells 0 to 3 hold parts with sprite ids 3, 2, 1 and 6 in that order.
        if (mainCells[0].part.GetComponent<tk2dSprite>().spriteId == 3
            && mainCells[1].part.GetComponent<tk2dSprite>().spriteId == 2
            && mainCells[2].part.GetComponent<tk2dSprite>().spriteId == 1
            && mainCells[3].part.GetComponent<tk2dSprite>().spriteId == 6)
        {
            // Turns the buttons back off after ActiveColliders enabled them.
            DeactiveColliders();
            // Indexes outerCells and buttons with mainCells' length, so both need at least as many
            // entries.
            for (int i = 0; i < mainCells.Length; i++)
            {
                LeanTween.alpha(mainCells[i].part.gameObject, 0, 0.7f);
                LeanTween.alpha(outerCells[i].part.gameObject, 0, 0.7f);
                LeanTween.alpha(buttons[i].gameObject, 0, 0.7f);
            }
            OpenThisDoor();
        }
    }

    void OpenThisDoor()
    {
        controller.OpenDoor();
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 88)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 88);
        }
        PlayerPrefs.SetInt("Room088State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
