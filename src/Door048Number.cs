/*
 * Cycles one digit of a combination lock through sprites named "0" to "9" on each ChangeNumber
 * call, plays a click, then asks the shared lock controller to check the code. The GameManager is
 * looked up in Start, so ChangeNumber relies on Start having run.
 */
using UnityEngine;

public class Door048Number : MonoBehaviour
{
    private GameManager gameManager;
    public Door048LockController lockController;

    /// <summary>
    /// Holds the digit the next click will show, so it stays one ahead of the sprite. From the
    /// default 1, the first click shows "1" and leaves 2. A value outside 0–9 matches no case and
    /// changes no sprite.
    /// </summary>
    public int switcher = 1;

    private void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ChangeNumber()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
        // Every case does the same thing: the sprite name is the digit's text.
        switch (switcher)
        {
            case 0:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 1:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 2:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 3:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 4:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 5:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 6:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 7:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 8:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;

            case 9:
                {
                    gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                }
                break;
        }
        // Wraps after 9. Showing "9" sets switcher to 0, so the next click shows "0".
        if (switcher >= 9)
            switcher = 0;
        else
            switcher++;
        lockController.CheckCode();
    }
}
