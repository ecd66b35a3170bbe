/*
 * Lets the ice be dragged sideways only: the drag moves it along x and holds it at local x 1.7 or
 * more. Once it reaches local x 2, the drag ends itself, the ice slides on to 2.6 and the tutorial
 * moves to State 6. UpdateBtnPosition is subscribed to the UI manager's input update between press
 * and release, with an offset so the ice keeps its grab point.
 */
using UnityEngine;

public class Door059SlideIce : tk2dUIBaseItemControl

{
    public tk2dUIManager uiManager;
    private Vector3 offset = Vector3.zero;
    private bool isBtnActive = false;
    public RoomController controller;

    private GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    void OnEnable()
    {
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
        // y and z are held, so only the x part of the touch movement is used.
        newPos.y = transform.position.y;
        newPos.z = transform.position.z;
        transform.position = newPos;

        // The bound is checked in local space after the world position is set; below 1.7 the ice
        // is pushed back to 1.7. Example: a drag to local x 1.5 ends at 1.7.
        if(transform.localPosition.x < 1.7f)
        {
            transform.localPosition = new Vector3(1.7f, transform.localPosition.y, transform.localPosition.z);
        }
        else if(transform.localPosition.x >= 2f)
        {
            controller.tutorialAnimator.SetInteger("State", 0);
            // ButtonRelease removes this handler while the event is running. The current call
            // still completes, since C# invokes a snapshot of the delegate list.
            ButtonRelease();
            this.GetComponent<Collider>().enabled = false;
            AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
            LeanTween.moveLocalX(gameObject, 2.6f, 0.5f).setOnComplete(() => {                  
                    controller.tutorialAnimator.SetInteger("State", 6);
                });
            // Disabling runs OnDisable, which drops the press and release handlers; isBtnActive is
            // already false, so no second unsubscribe happens.
            this.enabled = false;
        }
    }

    Vector3 CalculateNewPos()
    {
        Vector2 touchPos = uiItem.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 newPos =
            cam.ScreenToWorldPoint(
                new Vector3(touchPos.x, touchPos.y, transform.position.z - cam.transform.position.z));
        newPos.z = transform.position.z;
        newPos += offset;
        return newPos;
    }

    public void ButtonDown()
    {
        if (!isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        }
        isBtnActive = true;

        offset = Vector3.zero;
        Vector3 newPos = CalculateNewPos();
        offset = transform.position - newPos;
    }

    public void ButtonRelease()
    {
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }

        isBtnActive = false;
    }
}
