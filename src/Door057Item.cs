/*
 * Makes an item draggable with a tk2d UI touch. Pressing it takes it out of its inventory cell,
 * and it then follows the touch on each input update. On release it is placed on the craft
 * machine, seated in the door's key cell if it is the key, or sent back to a free inventory cell.
 * ButtonDown and ButtonRelease add and remove UpdateBtnPosition on the manager's OnInputUpdate,
 * and isBtnActive keeps the handler from being added twice.
 */
using UnityEngine;

public class Door057Item : tk2dUIBaseItemControl
{
    public tk2dUIManager uiManager;
    private Vector3 offset = Vector3.zero;
    private bool isBtnActive = false;
    public RoomController controller;

    private GameManager gameManager;
    private Vector3 startPos;
    public Door057CraftMashine craftMashine;
    public Door057Cells cellsController;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        StartPos();
    }

    public void StartPos()
    {
        startPos = transform.localPosition;
    }

    /// <summary>
    /// Moves the item to the cell controller's free cell over returnTime seconds and registers it
    /// in that cell. The collider is off during the move, so the item cannot be grabbed in flight;
    /// with no free cell the item does not move.
    /// </summary>
    public void ReturnItemToStartPos(float returnTime)
    {
        GetComponent<Collider>().enabled = false;
        if(cellsController.GetFreeCell() != null)
        {
            LeanTween.moveLocal(gameObject, cellsController.GetFreeCell().transform.localPosition, returnTime).
                      setOnComplete(() => { GetComponent<Collider>().enabled = true;} );
            cellsController.GetFreeCell().item = this;
        }       
    }

    void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            uiItem.OnRelease += ButtonRelease;
        }
    }
    
    /// <summary>
    /// Also removes the handler of a drag still in progress, after checking that the UI manager
    /// instance exists.
    /// </summary>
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
        newPos.z = transform.position.z;
        transform.position = newPos;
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
               
        // The offset is the gap between the item and the touch point, measured with a zero offset
        // first. It keeps the grab point under the finger, so the item's centre does not jump to
        // the touch.
        offset = Vector3.zero;
        Vector3 newPos = CalculateNewPos();
        offset = transform.position - newPos;

        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);

        transform.localPosition = new Vector3(transform.localPosition.x,
                                                transform.localPosition.y, -3f);
        cellsController.RemoveFromCell(this);
    } 
    
    public void ButtonRelease()
    {
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }

        isBtnActive = false;

        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);

        // Vector2.Distance drops z, so only the x/y gap in local space counts; within 1.4 units
        // the item goes to the machine.
        if (Vector2.Distance(transform.localPosition, craftMashine.transform.localPosition) < 1.4f)
        {
            craftMashine.AddedItem(this);
        }
        else if(gameObject.name.Equals("Key") && Vector2.Distance(transform.localPosition, cellsController.keyCellPos) < 1f)
        {
            transform.localPosition = cellsController.keyCellPos;
            craftMashine.GetComponent<Collider>().enabled = false;
            this.GetComponent<Collider>().enabled = false;
            cellsController.SetOffColliders();

            Invoke("OpenDoor", 0.5f);
            // Disabling runs OnDisable, which drops the OnDown and OnRelease handlers. The pending
            // Invoke still fires, because only deactivating the GameObject cancels it.
            this.enabled = false;
        }
        else
        {
            ReturnItemToStartPos(0.2f);
            craftMashine.RemoveItemFromCraftCell(this);
        }
    }

    private void OpenDoor()
    {     
        LeanTween.alpha(gameObject, 0f, 0.8f);
        cellsController.OpenThisDoor();
    }
}
