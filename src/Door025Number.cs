/*
 * Drives one digit wheel of a code lock. Each call plays a click, shows the digit held in switcher
 * and advances switcher, wrapping from 9 to 0. It then asks lockController to check the whole code
 * again. The digit shown is the value before the increment, so after a click in the 0 to 9 range
 * switcher holds the digit the next click will show.
 */
using UnityEngine;

public class Door025Number : MonoBehaviour
{
    private GameManager gameManager;
    public Door025LockController lockController;

    /// <summary>
    /// This is the digit the next click shows, so a start value of 1 makes the first click show
    /// "1". A value outside 0 to 9 matches no case: the click then changes no sprite but still
    /// plays the sound and runs CheckCode.
    /// </summary>
    public int switcher = 1;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ChangeNumber()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
        // Example: with switcher at 9 the sprite becomes "9" and switcher resets to 0, so the next
        // click shows "0".
        switch (switcher)
        {
            case 0:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher ++;
            break;
            case 1:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 2:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 3:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 4:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 5:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 6:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 7:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 8:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher++;
                break;
            case 9:
                gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                switcher = 0;
                break;
        }

        lockController.CheckCode();
    }
}
