/*
 * Cuts the banner when it is clicked while the door is closed and the active inventory item is
 * named Sword. The sword is removed from its cell, a rip sound plays, the hidden heatGem appears
 * and the banner fades out.
 */
using UnityEngine;

public class Door027Banner : MonoBehaviour
{
    private GameManager gameManager;
    public RoomController controller;
    public GameObject heatGem;
    public Door027Tutorial tutorialController;
	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void CutBanner()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem item = gameManager.GetInventoryController().GetActiveItem();
            if (item != null && item.name.Equals("Sword"))
            {
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);

                AudioSource.PlayClipAtPoint(gameManager.sndCottonRip, Camera.main.transform.position);
                heatGem.SetActive(true);
                LeanTween.alpha(gameObject, 0, 0.5f);
                // With both the collider and the component off, a later click cannot cut the
                // banner again.
                GetComponent<Collider>().enabled = false;
                this.enabled = false;
            }
        }
    }
}
