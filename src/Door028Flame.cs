/*
 * Lights the flame when it is clicked while the door is closed and the active item is named Torch.
 * After a fade-in, the flame plays with an ignite sound. Half a second later, this object's own
 * PickedItem is clicked and the tutorial is pointed at its cell.
 */
using UnityEngine;

public class Door028Flame : MonoBehaviour
{
    private GameManager gameManager;
    public ParticleSystem flame;
    public RoomController controller;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void ClickFlame()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem item = gameManager.GetInventoryController().GetActiveItem();
            if (item != null && item.name.Equals("Torch"))
            {
                controller.tutorialAnimator.SetInteger("State", 0);

                // The collider is turned off before the 0.5 s fade, so the torch is taken only
                // once.
                GetComponent<Collider>().enabled = false;
                AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                LeanTween.alpha(gameObject, 1, 0.5f).setOnComplete(()=> 
                {
                    flame.Play();
                    AudioSource.PlayClipAtPoint(gameManager.fireIgnite, Camera.main.transform.position);
                    Invoke("Delay", 0.5f);
                });
                
                // The PickedItem on this object is enabled at once, before Delay clicks it about 1
                // s after the click on the flame.
                gameObject.GetComponent<PickedItem>().enabled = true;

                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Clicks this object's PickedItem, then reads the cell id it reports. That id becomes both the
    /// tutorial State and stateOnDeselect, with stateOnSelect set to 5; for example, cell id 3
    /// gives State 3 and stateOnDeselect 3.
    /// </summary>
    private void Delay()
    {
        gameObject.GetComponent<PickedItem>().Click();
        
        gameObject.GetComponent<PickedItem>().stateOnDeselect = gameObject.GetComponent<PickedItem>().GetCurrentCelId(gameObject.GetComponent<PickedItem>().currentCell);
        gameObject.GetComponent<PickedItem>().stateOnSelect = 5;
        controller.tutorialAnimator.SetInteger("State", gameObject.GetComponent<PickedItem>().GetCurrentCelId(gameObject.GetComponent<PickedItem>().currentCell));

        

    }
}
