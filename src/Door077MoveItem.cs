/*
 * A draggable item for room 77, used for the anvil and the basket, built on tk2d UI touch events.
 * Pressing it subscribes to the UI manager's per-frame input update, so the item follows the
 * finger while keeping the initial grab offset. Releasing it unsubscribes, then either snaps the
 * item into its wrapper hook or tweens it back to its start position. Snapping happens when the
 * item was dropped within 1 unit of the wrapper and the partner item is not already hooked.
 * Dragging is ignored while the handle's chain is down. isLock is read by Door077Handle and by the
 * partner item.
 */
using UnityEngine;

public class Door077MoveItem : tk2dUIBaseItemControl
{
    public tk2dUIManager uiManager;
    private bool isBtnActive = false;
    private GameManager gameManager;
    public RoomController controller;
    private Vector3 offset = Vector3.zero;
    public GameObject itemWrapper;
    public bool isLock;
    public Door077MoveItem item;
    public Door077Handle handleController;
    public TutorialStar star;
    public TutorialStar starHook;

	// Use this for initialization
	void Start () 
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        // StartPos is in the local space of the parent the item has at Start. MoveToStartPos
        // reparents the item to the controller before tweening, so the two spaces agree only if
        // the item begins as the controller's child.
        StartPos = transform.localPosition;

    }

    Vector3 StartPos {get;set;}

    public void MoveToStartPos()
    {
        transform.parent = controller.transform;
        LeanTween.moveLocal(gameObject,StartPos,0.5f);
    }


    #region TouchControl

    void OnEnable()
    {
        // If uiItem is null, no touch handlers are attached and the item cannot be dragged.
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            uiItem.OnRelease += ButtonRelease;
        }
    }

    void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnDown -= ButtonDown;
            uiItem.OnRelease -= ButtonRelease;
        }

        // If the object is disabled mid-drag, the per-frame listener is removed here.
        // Instance__NoCreate is checked before Instance is used.
        if (isBtnActive)
        {
            if (tk2dUIManager.Instance__NoCreate != null)
            {
                tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
            }
            isBtnActive = false;
        }
    }

    private void UpdateBtnPosition()
    {
        Vector3 new_pos = CalculateNewPos();
        new_pos.z = transform.position.z;
        transform.position = new_pos;
    }

    Vector3 CalculateNewPos()
    {
        Vector2 touch_pos = uiItem.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        // The depth passed is the distance along z from the camera to the item, so the touch point
        // lands on the item's own plane.
        Vector3 new_pos = cam.ScreenToWorldPoint(new Vector3(touch_pos.x, touch_pos.y, transform.position.z - cam.transform.position.z));
        new_pos.z = transform.position.z;
        new_pos += offset;

        return new_pos;
    }

    public void ButtonDown()
    {
        if (!handleController.isDown)
        {
            // The isBtnActive check stops UpdateBtnPosition from being subscribed twice.
            if (!isBtnActive)
            {
                tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
            }
            star.Complete();
            isBtnActive = true;

            // The offset is cleared first so that CalculateNewPos returns the raw touch point. For
            // example, with the item at (2,1) and the touch at (2.3,0.8), the offset becomes
            // (-0.3,0.2) and the item does not jump under the finger.
            offset = Vector3.zero;
            Vector3 new_pos = CalculateNewPos();
            offset = transform.position - new_pos;
            AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -5);
        }
    }

    public void ButtonRelease()
    {
        if (!handleController.isDown)
        {
            if (isBtnActive)
            {
                tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
            }
            isBtnActive = false;
            AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
            // Vector2.Distance ignores z. The hook takes one item at a time, so a drop is refused
            // while the partner item is locked.
            if (Vector2.Distance(transform.position, itemWrapper.transform.position) < 1 && !item.isLock && !handleController.isDown)
            {
                isLock = true;
                starHook.Complete();
                transform.parent = itemWrapper.transform;
                transform.localPosition = Vector3.zero;
            }
            else
            {
                // Any drop that is not accepted clears isLock, which Door077Handle then sees as
                // unhooked.
                isLock = false;
                MoveToStartPos();
            }
        }
    }
    #endregion
}
