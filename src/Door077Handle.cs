/*
 * Drives room 77's lever. Each click moves the handle and three chains between a down pose and an
 * up pose, and the collider stays off while the tween runs so clicks cannot overlap. Reaching the
 * down pose can break the wood once. Returning up collects the diamond automatically when it is in
 * the Backed state and fully opaque. Update waits for this room to become active, then shows the
 * tutorial stars and subscribes the pickup and use handlers. The public isDown flag is read by
 * Door077MoveItem to freeze dragging while the chain is lowered.
 */
using UnityEngine;
using System;

public class Door077Handle : MonoBehaviour
{
    public Door077MoveItem anvil;
    public Door077MoveItem basket;
    public GameObject chain;
    public GameObject chain1;
    public GameObject chain2;
    public GameObject woods;
    public GameObject brokenWoods;
    public bool isDown;
    public PickedItem diamond;
    public PickedItem breaker;
    public RoomController controller;
    public TutorialStar starDiamond;
    public TutorialStar starHandle;
    public TutorialStar starHook;
    public TutorialStar starBreaker;
    public TutorialStar starDoor;
    private GameManager gameManager;
    private bool woodIsCrash;
    private bool isActive;

    void Update()
    {
        // isActive limits this block to one run. Without it the handlers would be added again
        // every frame, and each event would call Complete many times.
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            anvil.star.Show();
            basket.star.Show();
            starDiamond.Show();
            starHandle.Show();
            starHook.Show();
            diamond.OnPickup += () => 
            {
                starDiamond.Complete();
            };
            starDoor.Show();
            diamond.OnUse += () =>
            {
                starDoor.Complete();
            };
            starBreaker.Show();
            breaker.OnPickup += () => 
            {
                starBreaker.Complete();
            };
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start runs before the first Update, so gameManager is set before Update dereferences it.
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickHandle()
    {
        starHandle.Complete();
        GetComponent<Collider>().enabled = false;
        AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
        // isDown changes only in the tween callbacks, so it reflects the last finished move and
        // not one in progress.
        if (!isDown)
        {
            ChainMoveDown();
        }
        else
        {
            ChainMoveUp();
        }
    }

    void ChainMoveDown()
    {
        LeanTween.rotateZ(gameObject, -22, 0.3f);
        LeanTween.moveLocalY(chain, 0.9f,0.3f);
        LeanTween.moveLocalY(chain1, 0.5f, 0.3f);
        LeanTween.moveLocalY(chain2, 0.5f,0.3f).setOnComplete(() => 
        {
            // isDown is set before ActionAfterImpact so that the down state is already recorded
            // when the impact is evaluated.
            isDown = true;
            ActionAfterImpact();
            GetComponent<Collider>().enabled = true;
        });
    }

    void ChainMoveUp()
    {
        LeanTween.rotateZ(gameObject, 0, 0.7f);
        LeanTween.moveLocalY(chain, 3.8f, 0.7f);
        LeanTween.moveLocalY(chain1, 0, 0.7f);
        LeanTween.moveLocalY(chain2, 0, 0.7f).setOnComplete(()=>
        {
            GetComponent<Collider>().enabled = true;
            isDown = false;
            if (diamond.currentState == PickUpState.Backed)
            {
                // The diamond is collected only once it has fully faded in (alpha of at least 1).
                if (diamond.GetComponent<tk2dSprite>().color.a >= 1)
                {
                    diamond.GetComponent<tk2dSprite>().SetSprite("DiamondInventory");
                    diamond.Click();
                    // The collider is re-enabled above and then turned off again here, so the
                    // handle is dead once the diamond has been handed over.
                    GetComponent<Collider>().enabled = false;
                }
            }
        });
    }

    void ActionAfterImpact()
    {
        // The wood breaks only when the anvil is on the hook and the basket is not, and
        // woodIsCrash makes this happen a single time.
        if (anvil.isLock && !basket.isLock && !woodIsCrash)
        {
            woodIsCrash = true;
            AudioSource.PlayClipAtPoint(gameManager.sndBlow, Camera.main.transform.position);
            LeanTween.alpha(woods, 0,0.3f);
            LeanTween.alpha(brokenWoods, 1, 0.3f);
        }
    }
}
