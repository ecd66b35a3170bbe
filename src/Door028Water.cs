/*
 * Fills the cup at the water. Clicking while the door is closed and the active item is named Cup
 * uses the item up and fades this object in. It then starts a pour loop in which Sound and Repeat
 * call each other through Invoke. After the last pour, the water object is hidden, the cup's
 * PickedItem is clicked and Delay points the tutorial at the filled water item.
 */
using UnityEngine;

public class Door028Water : MonoBehaviour
{
    public ParticleSystem water;
    private GameManager gameManager;
    private int pourCount;
    private float alpha;
    public GameObject cup;
    public RoomController controller;
    public PickedItem newWater;
	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void ClickCupWater()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem item = gameManager.GetInventoryController().GetActiveItem();
            if (item != null && item.name.Equals("Cup"))
            {
                controller.tutorialAnimator.SetInteger("State", 0);
                // The collider is turned off before the fade and the pours, so the cup is taken
                // only once.
                GetComponent<Collider>().enabled = false;
                AudioSource.PlayClipAtPoint(gameManager.sndTouch, Camera.main.transform.position);
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                LeanTween.alpha(gameObject, 1, 0.5f).setOnComplete(()=> {
                    Sound();
                });
                
                cup.GetComponent<PickedItem>().enabled = true;

                this.enabled = false;
            }
        }
    }
    /// <summary>
    /// newWater's cell id becomes both the State and stateOnDeselect, while selecting it switches
    /// the hint to 7.
    /// </summary>
    private void Delay()
    {
        newWater.stateOnDeselect = newWater.GetCurrentCelId(newWater.currentCell);
        newWater.stateOnSelect = 7;
        controller.tutorialAnimator.SetInteger("State", newWater.GetCurrentCelId(newWater.currentCell));
    }
    private void Sound()
    {
        // The counter pourCount runs 0, 1, 2, then the else branch, giving three pours about 1.17 s apart.
        // Alpha climbs 0.33, 0.66, 0.99.
        if(pourCount < 3)
        {
            water.Play();
            pourCount++;
            Invoke("Repeat", 1.17f);
        }
        else
        {
            // The loop ends about 3.5 s after the fade: the three Repeat calls come at about 1.17,
            // 2.34 and 3.51 s.
            gameObject.SetActive(false);
            water.Stop();
            cup.GetComponent<PickedItem>().Click();
            Delay();
        }
    }

    private void Repeat()
    {
        // alpha += 0.33f stores the new value in the field before the fade, so each pour raises
        // the cup's alpha from where the previous pour left it.
        LeanTween.alpha(cup, alpha += 0.33f, 0.1f);
        AudioSource.PlayClipAtPoint(gameManager.sndWater, Camera.main.transform.position);
        Sound();
    }
}
