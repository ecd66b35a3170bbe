/*
 * Checks a sequence of apple clicks against validValue one value at a time and resets on any wrong
 * prefix. Once the whole string is entered, it opens the room's door and saves progress. Update
 * shows every apple's tutorial star once, on the first frame this room is active, and after each
 * input the tutorial animator's State is set to the next expected character.
 */
using UnityEngine;

public class Door058Controller : MonoBehaviour
{
    public string validValue;
    public RoomController controller;
    public Collider[] apples;

    private string currentValue;
    private GameManager gameManager;
    private bool isActive = false;

    private void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            for (int i = 0; i < apples.Length; i++)
            {
                apples[i].GetComponent<Door058Apple>().star.Show();
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        currentValue = string.Empty;
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// Each value is appended and the result checked as a prefix. Example: with validValue "312",
    /// input "3" sets the hint to State 1, and then "1" keeps "31" and sets State 2. A first input
    /// of "2" fails the prefix test, resets to empty and sets the hint back to State 3. The hint
    /// parses one character of validValue, so every character must be a digit.
    /// </summary>
    public void PutValue(string value)
    {
        currentValue += value;

        if (currentValue.Length > validValue.Length)
        {
            currentValue = string.Empty;
            AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
        }        
        else
        {
            if(!validValue.Substring(0, currentValue.Length).Equals(currentValue))
            {
                currentValue = string.Empty;
                AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
            }
            else
            {
                if(validValue.Equals(currentValue))
                {
                    controller.tutorialAnimator.SetInteger("State", 1);
                    OpenThisDoor();
                    foreach (Collider cl in apples)
                    {
                        cl.enabled = false;
                    }
                }                
            }
        }

        if (!controller.IsCompleteLevel())
        {
            controller.tutorialAnimator.SetInteger("State", int.Parse(validValue.Substring(currentValue.Length, 1)));
        }
    }

    /// <summary>
    /// LastOpenedRoomID is only raised here, never lowered, and disabling the component stops
    /// Update.
    /// </summary>
    public void OpenThisDoor()
    {
        controller.OpenDoor();

        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 59)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 59);
        }

        PlayerPrefs.SetInt("Room059State", 1);
        PlayerPrefs.Save();

        this.enabled = false;
    }
}
