/*
 * Lets the player drag an object sideways with a touch until it crosses a limit, then finishes
 * that puzzle step by itself. ButtonDown subscribes UpdateBtnPosition to the UI manager's
 * per-input update, and ButtonRelease or OnDisable removes it. isBtnActive tracks whether that
 * subscription exists. While dragging, the object follows the finger horizontally and is held at
 * leftBorder. Past rightBorder it stops the drag, plays a sound and tweens to moveTo, then enables
 * part's collider and advances the tutorial.
 */
using UnityEngine;

public class Door032SlideRight : tk2dUIBaseItemControl {

    public tk2dUIManager uiManager;
    private bool isBtnActive;
    private GameManager gameManager;
    public RoomController controller;

    public GameObject part;

    public float leftBorder;
    public float rightBorder;
    public float moveTo;

    public Door032Tutorial tutorialController;

    /// <summary>
    /// Gap between the object and the touch's world point at press time, so the object keeps its
    /// grab point instead of jumping to the finger.
    /// </summary>
    private Vector3 offset = Vector3.zero;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    //Add event handlers
    void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            uiItem.OnRelease += ButtonRelease;
        }
    }
	
    //Remove event handlers
    void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnDown -= ButtonDown;
            uiItem.OnRelease -= ButtonRelease;
        }
        // A drag still running when the component is disabled would otherwise leave
        // UpdateBtnPosition subscribed.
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
        // Only x follows the touch, so the slide stays horizontal in world space.
        newPos.y = transform.position.y;
        newPos.z = transform.position.z;
        transform.position = newPos;

        //LIMITI
        if (transform.localPosition.x < leftBorder)
        {
            // Clamp is checked in local space after placing in world space, e.g. leftBorder 0 and
            // local x -0.2 resets x to 0.
            transform.localPosition = new Vector3(leftBorder, transform.localPosition.y, transform.localPosition.z);
        }
        else if (transform.localPosition.x > rightBorder)
        {
            // Unsubscribing first keeps further drag updates from fighting the tween, and the
            // disabled collider stops the object being grabbed again.
            ButtonRelease();
            controller.tutorialAnimator.SetInteger("State", 0);
            this.GetComponent<Collider>().enabled = false;

            AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
            LeanTween.moveLocalX(gameObject, moveTo, 0.5f).setOnComplete(() =>
            {
                part.GetComponent<Collider>().enabled = true;
                tutorialController.Tutorial();
            });
            // Disabling also runs OnDisable, which detaches the OnDown and OnRelease handlers.
            this.enabled = false;
        }
    }


    //Return the newPos after the calculations
    Vector3 CalculateNewPos()
    {
        Vector2 touchPoint = uiItem.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        // The depth is the z distance from camera to object, so the screen point lands on the
        // object's plane.
        Vector3 newPos = cam.ScreenToWorldPoint(new Vector3(touchPoint.x, touchPoint.y, transform.position.z - cam.transform.position.z));
        newPos.z = transform.position.z; // usually there is no need to change the zコンポーネント
        newPos += offset; // add stored offset
        return newPos;
    }

    //Btn Down
    public void ButtonDown()
    {
        // The guard stops a repeated press from adding a second subscription.
        if (!isBtnActive)
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        isBtnActive = true;

        // Offset is zeroed so the next call returns the raw touch point, e.g. object at x 2 and
        // touch at x 1.5 give offset 0.5.
        offset = Vector3.zero;
        Vector3 newPos = CalculateNewPos();
        offset = transform.position - newPos;
    }

    //Btn Release
    public void ButtonRelease()
    {
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }
        isBtnActive = false;
    }
}
