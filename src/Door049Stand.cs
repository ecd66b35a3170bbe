/*
 * Handles one stand of the crystal puzzle. It takes the active inventory item as its crystal and
 * bobs while holding it. After each placement, and after each removal seen in Update, it tells
 * Door049CheckStand to check the solution and refresh the hint.
 */
using UnityEngine;

public class Door049Stand : MonoBehaviour
{
    public float scale;
    public RoomController controller;
    public PickedItem crystal;
    public PickedItem correctCrystal;
    public Door049CheckStand standController;

    public TutorialStar starStand;

    private bool isUse;
    private GameManager gameManager;
    /// <summary>
    /// Rest height recorded in Start; the bob tween moves the stand away from it.
    /// </summary>
    private float startY;

    /// <summary>
    /// A placed crystal dragged more than 0.1 units away counts as removed. The bobbing stops, the
    /// stand goes back to its height and empties, and the hint is refreshed. isUse guarantees
    /// crystal is not null here.
    /// </summary>
    void Update()
    {
       
        if(isUse && Vector2.Distance(crystal.transform.position, transform.position) > 0.1f)
        {
            isUse = false;
            LeanTween.cancel(gameObject);
            transform.localPosition = new Vector3(transform.localPosition.x, startY, transform.localPosition.z);
            crystal = null;
            standController.Tutorial();
        }
    }

    private void Start()
    {
        gameManager = GameManager.Instance;
        startY = transform.localPosition.y;
    }

    public void AddedCrystal()
    {
        // A placement happens only while the door state is 0 and an item is active in the
        // inventory.
        if (gameManager.GetDoorState() == 0)
        {
            PickedItem item = GameManager.Instance.GetInventoryController().GetActiveItem();
            if (item != null)
            {
                LeanTween.moveLocalY(gameObject, transform.localPosition.y + 0.03f, 3f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);
                AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
                isUse = true;
                crystal = item;
                crystal.transform.parent = transform;
                GameManager.Instance.GetInventoryController().GetActiveCell().ExtractItem(false);
                crystal.transform.localScale = new Vector3(scale, scale, 1);
                // Places the crystal 0.05 units above the stand. As a child it bobs along with the
                // stand, so the 0.1 removal distance in Update is reached only when it is dragged
                // off.
                crystal.transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, 0);
                // The state is 3 while Deselect runs and 0 afterwards, the state that Tutorial's
                // StandIndexOf branch handles.
                crystal.currentState = 3;
                crystal.Deselect();
                crystal.GetComponent<Collider>().enabled = true;
                crystal.currentState = 0;
                // CheckStand runs first so that its hint reset is followed by Tutorial's new hint.
                standController.CheckStand();
                standController.Tutorial();
            }
        }
    }

    /// <summary>
    /// True only if a crystal is placed and it is this stand's correctCrystal.
    /// </summary>
    public bool GetCorrectCrystal()
    {
        if(crystal != null && crystal == correctCrystal)
            return true;
        return false;
    }
}
