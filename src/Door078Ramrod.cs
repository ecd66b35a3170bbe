/*
 * The ramrod stroke for room 78's gun. While pressed, the rod follows the finger on its local y
 * axis only, clamped between 0 (top) and -1.25 (bottom). Each trip from the top to the bottom
 * counts as one stroke. On the third stroke the rod releases itself, hides, enables the gun pickup
 * and clicks it 0.1 s later. The touch subscription works like Door077MoveItem's, but uses local
 * coordinates.
 */
using UnityEngine;

public class Door078Ramrod : tk2dUIBaseItemControl
{
    public tk2dUIManager uiManager;
    private bool isBtnActive = false;
    private GameManager gameManager;
    public RoomController controller;
    private Vector3 offset = Vector3.zero;
    private int count;
    private bool isTop = true;
    public PickedItem gun;
    public TutorialStar starRamrod;

	// Use this for initialization
	void Start () 
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    #region TouchControl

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

    private void UpdateBtnPosition()
    {
        Vector3 new_pos = CalculateNewPos();
        // x and z are restored from the current local position, so only the vertical position
        // follows the touch.
        new_pos.x = transform.localPosition.x;
        new_pos.z = transform.localPosition.z;
        transform.localPosition = new_pos;
        // Touching the top re-arms isTop, so a stroke counts only after a full return; moving back
        // and forth at the bottom adds nothing.
        if (transform.localPosition.y > 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            isTop = true;
        }
        else if (transform.localPosition.y < -1.25f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, -1.25f, transform.localPosition.z);
            if (isTop)
            {
                isTop = false;
                AudioSource.PlayClipAtPoint(gameManager.sndCleaning, Camera.main.transform.position);
                count++;
                // count goes 1, 2, 3, so the puzzle completes on the third stroke.
                if (count > 2)
                {
                    GetComponent<Collider>().enabled = false;
                    // ButtonRelease removes the per-frame listener and clears isBtnActive before
                    // deactivation, so OnDisable does not remove it a second time.
                    ButtonRelease();
                    gameObject.SetActive(false);
                    gun.enabled = true;
                    Invoke("TakeGun", 0.1f);
                    starRamrod.Complete();
                }
            }
        }
    }

    void TakeGun()
    {
        TutorialManager.Instance.Reset();
        gun.Click();
    }

    Vector3 CalculateNewPos()
    {
        Vector2 touch_pos = uiItem.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 new_pos = cam.ScreenToWorldPoint(new Vector3(touch_pos.x, touch_pos.y, transform.localPosition.z - cam.transform.localPosition.z));
        new_pos.z = transform.localPosition.z;
        new_pos += offset;

        return new_pos;
    }

    public void ButtonDown()
    {
        if (!isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        }
        isBtnActive = true;

        offset = Vector3.zero;
        Vector3 new_pos = CalculateNewPos();
        // The offset keeps the rod's position relative to the grab point, so it does not jump when
        // the touch begins.
        offset = transform.localPosition - new_pos;
        AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
    }

    public void ButtonRelease()
    {
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }
        isBtnActive = false;

        AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
    }
    #endregion
}
