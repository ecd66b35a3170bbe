/*
 * Cycles one lock digit on each click, updates its tk2d sprite, and asks the lock controller to
 * re-check the combination. The sprite is named from switcher before the increment, so the digit
 * shown lags switcher by one. Showing 4 leaves switcher at 5.
 */
using UnityEngine;

public class Door038Number : MonoBehaviour {
    GameManager gameManager;
    public Door038LockController lockController;
    /// <summary>
    /// Starts at 1, so the first click shows sprite 1 and leaves switcher at 2.
    /// </summary>
    public int switcher = 1;

    void Start() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ChangeNumber() {
        AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
        // Every case does the same thing. A value outside 0 to 9 sets no sprite.
        switch (switcher) {
            case 0:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 1:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 2:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 3:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 4:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 5:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 6:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 7:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 8:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
            case 9:
                this.gameObject.GetComponent<tk2dSprite>().SetSprite(switcher.ToString());
                break;
        }
        // Wraps around: showing 9 sets switcher to 0, so the next click shows 0.
        if (switcher >= 9) {
            switcher = 0;
        } else {
            switcher++;
        }
        // Runs after the increment, so the lock compares the post-click switcher values.
        lockController.CheckCode();
    }
}
