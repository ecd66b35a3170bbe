using UnityEngine;

/// <summary>
/// Checks the room's dials after every click and opens the door once they hold the combination.
/// </summary>
public class Door025LockController : MonoBehaviour
{
    public RoomController controller;
    public Door025Number[] numbers;

    /// <summary>
    /// The switcher value each dial must hold, in the order of numbers; set in the scene. Like the
    /// other locks it is read after the dial has advanced, so it is one ahead of the shown digit.
    /// </summary>
    public int[] validCode;

    private GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void CheckCode()
    {
        for (int i = 0; i < numbers.Length; i++)
        {
            if (numbers[i].switcher != validCode[i])
            {
                return;
            }
        }

        AudioSource.PlayClipAtPoint(gameManager.sndMagic, Camera.main.transform.position);
        // The dials are locked so the code can't change once it is right.
        foreach (Door025Number number in numbers)
        {
            number.GetComponent<Collider>().enabled = false;
        }
        OpenThisDoor();
    }

    void OpenThisDoor()
    {
        controller.OpenDoor();
        // Progress is only raised, never lowered.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 26)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 26);
        }
        PlayerPrefs.SetInt("Room026State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
