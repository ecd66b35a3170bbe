/*
 * Runs a four-stand crystal puzzle. Each stand reports whether it holds its matching crystal. Once
 * every stand does, the stands are locked, the object turns over, and the next room's door opens
 * and is recorded in PlayerPrefs. Door049Stand calls CheckStand and then Tutorial after each
 * placement, and Tutorial after each removal, so the hint follows the first stand that is still
 * wrong. Update does one-time setup when the player enters this room, linking crystal pickups to
 * tutorial stars.
 */
using UnityEngine;

public class Door049CheckStand : MonoBehaviour
{
    public Door049Stand[] stands;
    public RoomController controller;
    public GameObject switchLevelRegion;
    public ParticleSystem fog;

    public PickedItem[] crystals;

    public TutorialStar[] stars;

    private GameManager gameManager;
    /// <summary>
    /// Set on the first frame this room is active, so the setup in Update runs once.
    /// </summary>
    private bool isActive;

    void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            // These handlers use the fixed indexes 0–3, so crystals and stars need at least four
            // entries. The loop below also needs stands and stars to be at least as long as
            // crystals.
            crystals[0].OnPickup += () => { stars[0].Complete(); };
            crystals[1].OnPickup += () => { stars[1].Complete(); };
            crystals[2].OnPickup += () => { stars[2].Complete(); };
            crystals[3].OnPickup += () => { stars[3].Complete(); };
            for (int i = 0; i < crystals.Length; i++)
            {
                stands[i].starStand.Show();
                stars[i].Show();
            }
        }
    }

    private void Start()
    {
        gameManager = GameManager.Instance;
    }

    public void CheckStand()
    {
        // Clears the hint first. Tutorial, which the stand calls right after, sets the next one.
        controller.tutorialAnimator.SetInteger("State", 0);
        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
        // Stops at the first stand without its matching crystal. The door opens only when the loop
        // reaches the last index, so an empty stands array never opens it.
        for (int i = 0; i < stands.Length; i++)
        {
            if (!stands[i].GetCorrectCrystal())
                break;
            else if (i == stands.Length - 1)
                OpenThisDoor();
        }
    }

    private void OpenThisDoor()
    {
        for (int i = 0; i < stands.Length; i++)
        { 
            stands[i].GetComponent<Collider>().enabled = false;
            stands[i].crystal.GetComponent<Collider>().enabled = false;
            stands[i].starStand.Complete();
        }
        AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
        LeanTween.rotateZ(gameObject, 180f, 1f).setOnComplete(() =>
        {
            fog.Play();
            switchLevelRegion.transform.localPosition = new Vector3(0.06f, 0.1f, -2f);
            controller.OpenDoor();
            // Only raises the saved progress; a later room that is already recorded is kept.
            if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 50)
                PlayerPrefs.SetInt("LastOpenedRoomID", 50);
            PlayerPrefs.SetInt("Room050State", 1);
            PlayerPrefs.Save();
        });
        // Stops Update as soon as the turn starts, before the 1 s tween completes.
        enabled = false;
    }

    /// <summary>
    /// Returns the index of the stand holding the given crystal, or -1 if no stand holds it.
    /// </summary>
    private int StandIndexOf(PickedItem cry)
    {
        for (int i = 0; i < stands.Length; i++)
            if (cry == stands[i].crystal)
                return i;
        return -1;
    }

    /// <summary>
    /// Sets the hint for the first stand, in order 0 to 3, that lacks its matching crystal, and
    /// looks only at the crystal with that same index. With currentState 0, the hint is 10 plus the
    /// index if the crystal is on no stand, or the holding stand's index plus 4 otherwise:
    /// crystals[1] on stand 2 gives State 6. With currentState 1 or 2, the hint is the current
    /// cell's id, which is also kept as stateOnDeselect. Once all four are correct, nothing is set.
    /// </summary>
    public void Tutorial()
    {

        if (!stands[0].GetCorrectCrystal())
        {
            if (crystals[0].currentState == 0)
            {
                if (StandIndexOf(crystals[0]) == -1)
                    controller.tutorialAnimator.SetInteger("State", 10);
                else controller.tutorialAnimator.SetInteger("State", StandIndexOf(crystals[0]) + 4);
            }
            else if (crystals[0].currentState == 1 || crystals[0].currentState == 2)
            {
                controller.tutorialAnimator.SetInteger("State", crystals[0].GetCurrentCelId(crystals[0].currentCell));
                crystals[0].stateOnDeselect = crystals[0].GetCurrentCelId(crystals[0].currentCell);
            }
        }
        else if (!stands[1].GetCorrectCrystal())
        {
            if (crystals[1].currentState == 0)
            {
                if (StandIndexOf(crystals[1]) == -1)
                    controller.tutorialAnimator.SetInteger("State", 11);
                else controller.tutorialAnimator.SetInteger("State", StandIndexOf(crystals[1]) + 4);
            }
            else if (crystals[1].currentState == 1 || crystals[1].currentState == 2)
            {
                controller.tutorialAnimator.SetInteger("State", crystals[1].GetCurrentCelId(crystals[1].currentCell));
                crystals[1].stateOnDeselect = crystals[1].GetCurrentCelId(crystals[1].currentCell);
            }
        }
        else if (!stands[2].GetCorrectCrystal())
        {
            if (crystals[2].currentState == 0)
            {
                if (StandIndexOf(crystals[2]) == -1)
                    controller.tutorialAnimator.SetInteger("State", 12);
                else controller.tutorialAnimator.SetInteger("State", StandIndexOf(crystals[2]) + 4);

            }
            else if (crystals[2].currentState == 1 || crystals[2].currentState == 2)
            {
                controller.tutorialAnimator.SetInteger("State", crystals[2].GetCurrentCelId(crystals[2].currentCell));
                crystals[2].stateOnDeselect = crystals[2].GetCurrentCelId(crystals[2].currentCell);
            }
        }
        else if (!stands[3].GetCorrectCrystal())
        {
            if (crystals[3].currentState == 0)
            {
                if (StandIndexOf(crystals[3]) == -1)
                    controller.tutorialAnimator.SetInteger("State", 13);
                else controller.tutorialAnimator.SetInteger("State", StandIndexOf(crystals[3]) + 4);

            }
            else if (crystals[3].currentState == 1 || crystals[3].currentState == 2)
            {
                controller.tutorialAnimator.SetInteger("State", crystals[3].GetCurrentCelId(crystals[3].currentCell));
                crystals[3].stateOnDeselect = crystals[3].GetCurrentCelId(crystals[3].currentCell);
            }
        }
    }
}
