/*
 * A draggable gear built on a tk2d UI item. Pressing it hooks UpdateBtnPosition to the UI
 * manager's input updates so the gear follows the touch. Releasing it near its recorded spot
 * counts as a tap and rotates it through its cell. Dropping it onto another gear swaps the two
 * gears' positions and cell links, then asks the controller to check the gears. CheckPos records
 * the spot, cell and self-reference that a swap hands to the other gear.
 */
using UnityEngine;

public class Door051Gear : tk2dUIBaseItemControl
{
    public tk2dUIManager uiManager;
    public RoomController controller;
    public Door051Cell cell;
    [HideInInspector]
    public Door051Cell preCell;
    [HideInInspector]
    public Door051Gear preGear;
    public Door051GearsController gearsController;

    public TutorialStar star;
    bool isBtnActive = false;

    GameManager gameManager;
    Vector2 preGearPos;
    Vector3 offset = Vector3.zero;

    void Start()
    {
        gameManager = GameManager.Instance;
        // CheckPos runs before the cell search, so preCell is set again below once cell is known.
        CheckPos();

        for (int i = 0; i < gearsController.cells.Length; i++)
        {
            if (Vector2.Distance(transform.position, gearsController.cells[i].transform.position) < 0.3f)
            {
                cell = gearsController.cells[i];
            }
        }
        preCell = cell;
    }

    public void CheckPos()
    {
        preGearPos = transform.localPosition;
        preGear = this;
        preCell = cell;
    }

    public void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            uiItem.OnRelease += ButtonRelease;
        }
    }

    public void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnDown -= ButtonDown;
            uiItem.OnRelease -= ButtonRelease;
        }
        if (isBtnActive)
        {
            if (tk2dUIManager.Instance__NoCreate != null)
            {
                tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
            }
            isBtnActive = false;
        }
    }

    void UpdateBtnPosition()
    {
        Vector3 newPos = CalculateNewPos();
        newPos.z = transform.position.z;
        transform.position = newPos;
    }

    Vector3 CalculateNewPos()
    {
        Vector2 touchPos = uiItem.Touch.position;

        Camera uiCam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 newPos = uiCam.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, transform.position.z - uiCam.transform.position.z));
        newPos.z = transform.position.z;
        newPos += offset;
        return newPos;
    }

    public void ButtonDown()
    {
        // The isBtnActive guard keeps the handler from being added twice.
        if (!isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        }
        star.Complete();
        // The dragged gear sits at local z -4.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -4f);

        AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);

        isBtnActive = true;

        // Calc offset
        offset = Vector3.zero;
        // offset is cleared first so CalculateNewPos gives the bare touch point. The stored
        // difference then keeps the grab point under the finger, so a gear grabbed 0.1 units right
        // of its center does not jump to center on it.
        Vector3 btnPos = CalculateNewPos();
        offset = transform.position - btnPos;
    }

    public void ButtonRelease()
    {
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }
        isBtnActive = false;
        // A drop within 0.3 local units of the recorded spot is a tap: the gear turns and snaps
        // back. Assigning the Vector2 also resets local z from -4 to 0.
        if(Vector2.Distance(transform.localPosition, preGearPos) < 0.3f)
        {
            cell.RotateGear();
            transform.localPosition = preGearPos;
        }
        else
        {
            for (int i = 0; i < gearsController.gears.Length; i++)
            {
                // Compares world positions and skips itself by name, so gear names must be
                // distinct.
                if (Vector2.Distance(transform.position, gearsController.gears[i].transform.position) <= 0.3f && gameObject.name != gearsController.gears[i].name)
                {
                    transform.localPosition = gearsController.gears[i].preGearPos;
                    gearsController.gears[i].transform.localPosition = preGearPos;
                    // Each gear takes the other's recorded position, gear reference and cell from
                    // the snapshots made by CheckPos.
                    cell.gear = gearsController.gears[i].preGear;
                    gearsController.gears[i].cell.gear = preGear;
                    cell = gearsController.gears[i].preCell;
                    gearsController.gears[i].cell = preCell;
                    gearsController.CheckGears();
                    break;
                }
            }
            // When no gear was within reach, this returns the dragged gear to its recorded spot.
            transform.localPosition = preGearPos;
        }
    }
}
