/*
 * Same drag pattern as the sideways slider, but moves the object vertically in local space between
 * fixed limits. A press subscribes UpdateBtnPosition to the UI manager's input update. The object
 * then follows the finger's y and is held at 0.65. Once it passes 1.5, the drag ends and the
 * object tweens up to 2.2. When that tween finishes, a tick sound plays, part's collider is
 * enabled and the tutorial advances.
 */
using UnityEngine;

public class Door032SlideSpear : tk2dUIBaseItemControl {

    public tk2dUIManager uiManager;
    private bool isBtnActive;
    private GameManager gameManager;
    public RoomController controller;

    public GameObject part;

    public Door032Tutorial tutorialController;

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
        // x and z keep their local values, so only y follows the touch.
        newPos.x = transform.localPosition.x;
        newPos.z = transform.localPosition.z;
        transform.localPosition = newPos;

        //LIMITI
        if (transform.localPosition.y < 0.65f)
        {
            // Lower stop, e.g. a drag to local y 0.4 is reset to 0.65.
            transform.localPosition = new Vector3(transform.localPosition.x, 0.65f, transform.localPosition.z);
        }
        else if (transform.localPosition.y > 1.5f)
        {
            // Passing 1.5 completes the step. Releasing first keeps the drag from moving the
            // object while the tween runs.
            ButtonRelease();
            controller.tutorialAnimator.SetInteger("State", 0);
            this.GetComponent<Collider>().enabled = false;


            AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);


            LeanTween.moveLocalY(gameObject, 2.2f, 0.5f).setOnComplete(() =>
            {
                AudioSource.PlayClipAtPoint(gameManager.sndTick, Camera.main.transform.position);
                part.GetComponent<Collider>().enabled = true;
                tutorialController.Tutorial();
            });
            // Disabling also triggers OnDisable, which detaches the press and release handlers so
            // the object can't be grabbed again.
            this.enabled = false;
        }
    }


    //Return the newPos after the calculations
    Vector3 CalculateNewPos()
    {
        Vector2 touchPoint = uiItem.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        // Unlike the sideways slider, both depth terms use local z, and the result is later
        // written to localPosition.
        Vector3 newPos = cam.ScreenToWorldPoint(new Vector3(touchPoint.x, touchPoint.y, transform.localPosition.z - cam.transform.localPosition.z));
        newPos.z = transform.localPosition.z; // usually there is no need to change the zコンポーネント
        newPos += offset; // add stored offset
        return newPos;
    }

    //Btn Down
    public void ButtonDown()
    {
        if (!isBtnActive)
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        isBtnActive = true;

        // Cleared so CalculateNewPos returns the bare touch point. The offset then keeps the
        // grabbed spot under the finger.
        offset = Vector3.zero;
        Vector3 newPos = CalculateNewPos();
        offset = transform.localPosition - newPos;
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
