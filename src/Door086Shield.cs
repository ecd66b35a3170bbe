/*
 * Lets the player drag a shield and drop it onto its cell. Pressing subscribes UpdateBtnPosition
 * to tk2dUIManager's per-input update, which keeps the shield under the touch at its grab offset;
 * releasing unsubscribes and either snaps the shield into a nearby cell with the same GameObject
 * name, locking it and asking Door086Cells to check for completion, or tweens it back to where it
 * started.
 */
using UnityEngine;

public class Door086Shield : tk2dUIBaseItemControl
{
    public tk2dUIManager uiManager;
    public Door086Cells cellsController;
    public TutorialStar star;
    Vector3 startPos;
    bool isBtnActive = false;
    Vector3 offset = Vector3.zero;
    GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").
            GetComponent<GameManager>();
        startPos = transform.localPosition;
    }

    void MoveToStartPos()
    {
        LeanTween.moveLocal(gameObject, startPos, 0.5f);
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
        Vector3 pos = CalculateNewPos();
        pos.z = transform.localPosition.z;
        transform.localPosition = pos;
    }

    Vector3 CalculateNewPos()
    {
        Vector2 touchPos = uiItem.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 newPos = cam.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, transform.localPosition.z - cam.transform.localPosition.z));
        newPos.z = transform.localPosition.z;
        newPos = newPos + offset;
        return newPos;
    }

    public void ButtonDown()
    {
        // isBtnActive guards against subscribing twice; OnDisable also uses it to detach a drag
        // still in progress.
        if (!isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        }
        star.Complete();

        isBtnActive = true;

        // Zeroed first so CalculateNewPos returns the raw touch point; the new offset then keeps
        // the grab point, e.g. a shield at x 1.0 touched at 1.2 gives offset -0.2, so a later
        // touch at 2.2 puts it at 2.0.
        offset = Vector3.zero;

        Vector3 pos = CalculateNewPos();
        offset = transform.localPosition - pos;
        AudioSource.PlayClipAtPoint(gameManager.sndTap,
                        Camera.main.transform.position);
        // z goes to -4 for the drag; UpdateBtnPosition keeps the current z, and snapping to a cell
        // replaces it.
        transform.localPosition = new Vector3(transform.localPosition.x,
            transform.localPosition.y, -4f);
    }

    public void ButtonRelease()
    {
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }
        isBtnActive = false;

        for (int i = 0; i < cellsController.cells.Length; i++)
        {
            // The Vector2 conversion ignores z, so only an x/y distance under 0.5 counts, and the
            // names must also match.
            if (Vector2.Distance(transform.localPosition,
                     cellsController.cells[i].transform.localPosition) < 0.5f
                && gameObject.name.Equals(cellsController.cells[i].name))
            {
                // A disabled collider marks the shield as placed for CheckShields.
                GetComponent<Collider>().enabled = false;
                transform.localPosition = cellsController.cells[i].transform.localPosition;
                cellsController.CheckShields();
                break;
            }
            else if(i == cellsController.cells.Length - 1)
            {
                MoveToStartPos();
            }
        }
    }
}
