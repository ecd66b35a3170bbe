/*
 * Guides the player through this room. On the first Update with the room active, eight stars are
 * shown once, each completed by a pickup or use event of the torch, the cup, a hammer part or the
 * key. Start links the two hammer parts: selecting one can show a combine hint, and combining them
 * clears that hint. Tutorial resets TutorialManager and sets the animator State from the first of
 * torch, cup and hummerTop that is not null.
 */
using UnityEngine;

public class Door028Tutorial : MonoBehaviour
{
    public PickedItem torch;
    public PickedItem cup;
    public PickedItem hummerTop;
    public PickedItem hummerStake;
    public PickedItem cupWater;
    public PickedItem key;
    public RoomController controller;

    public TutorialStar starTorch;
    public TutorialStar starCandle;
    public TutorialStar starCup;
    public TutorialStar starWater;
    public TutorialStar starHammerStake;
    public TutorialStar starHammerTop;
    public TutorialStar starKey;
    public TutorialStar starLock;
    private bool isActive;
   
    /// <summary>
    /// Set in Start, which Unity runs before the first Update that reads it.
    /// </summary>
    private GameManager gameManager;


    private void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;

            starTorch.Show();
            torch.OnPickup += () => {
                starTorch.Complete();
             };
            starCandle.Show();
            torch.OnUse += () => {
                starCandle.Complete();
            };

            starCup.Show();
            cup.OnPickup += () => {
                starCup.Complete();
            };
            starWater.Show();
            cup.OnUse += () => {
                starWater.Complete();
            };

            starHammerStake.Show();
            hummerStake.OnPickup += () => {
                starHammerStake.Complete();
            };
            starHammerTop.Show();
            hummerTop.OnPickup += () => {
                starHammerTop.Complete();
            };

            starKey.Show();
            key.OnPickup += () => {
                starKey.Complete();
            };

            starLock.Show();
            key.OnUse += () => {
                starLock.Complete();
            };
        }
    }

    void Start()
    {
        gameManager = GameManager.Instance;
        // Each hammer part passes itself first and the other part second, so selecting either one
        // runs the same check.
        hummerTop.OnSelect += () =>
        {
            CheckPickedItems(hummerTop, hummerStake);
        };
        hummerStake.OnSelect += () =>
        {
            CheckPickedItems(hummerStake, hummerTop);
        };

        // Combining either part clears the combine hint that CheckPickedItems may have shown.
        hummerTop.OnCombine += () =>
        {
            TutorialManager.Instance.Reset();
        };
        hummerStake.OnCombine += () => {
            TutorialManager.Instance.Reset();
        };
    }
    /// <summary>
    /// Shows a combine hint between the two parts only when the tutorialAnimator's local x is not 0
    /// and neither part has currentState 0.
    /// </summary>
    public void CheckPickedItems(PickedItem firstItem, PickedItem secondItem)
    {
        if (controller.tutorialAnimator.transform.localPosition.x != 0)
        {
            if (firstItem.currentState != 0 && secondItem.currentState != 0)
            {
                TutorialManager.Instance.Combine(firstItem.transform.position, secondItem.transform.position);
            }
        }
    }

    public void Tutorial()
    {
        TutorialManager.Instance.Reset();
        // A later branch runs only when every earlier reference is null; for example, with torch
        // null and cup set, only the cup branch is used.
        if (torch != null)
        {
            if (torch.currentState == 0)
            {
                controller.tutorialAnimator.SetInteger("State", 3);
            }
            else
            {
                // A currentState other than 0, 1 or 2 leaves the animator and the item's states
                // unchanged.
                if (torch.currentState == 1 || torch.currentState == 2)
                {
                    // The torch's cell id becomes both the State and the state used on deselect,
                    // while selecting the torch switches the hint to 4.
                    torch.stateOnDeselect = torch.GetCurrentCelId(torch.currentCell);
                    torch.stateOnSelect = 4;
                    controller.tutorialAnimator.SetInteger("State", torch.GetCurrentCelId(torch.currentCell));
                }
            }

        }
        else if (cup != null)
        {
            if (cup.currentState == 0)
            {
                controller.tutorialAnimator.SetInteger("State", 5);
            }
            else
            {
                if (cup.currentState == 1 || cup.currentState == 2)
                {
                    controller.tutorialAnimator.SetInteger("State", cup.GetCurrentCelId(cup.currentCell));
                    cup.stateOnDeselect = cup.GetCurrentCelId(cup.currentCell);
                    cup.stateOnSelect = 6;
                }
            }
        }

        else if (hummerTop != null)
        {
            if (hummerTop.currentState == 0)
            {
                controller.tutorialAnimator.SetInteger("State", 7);
            }
            else
            {
                if (hummerTop.currentState == 1 || hummerTop.currentState == 2)
                {
                    if (hummerStake.currentState == 0)
                    {
                        controller.tutorialAnimator.SetInteger("State", 8);
                    }
                    else
                    {
                        // Each hammer part is pointed at the other. Example: the top in cell 2 and
                        // the stake in cell 4 give the top stateOnSelect 4 and stateOnDeselect 2,
                        // and the stake stateOnSelect 2 and stateOnDeselect 4, with the animator
                        // at State 1.
                        if (hummerStake.currentState == 1 || hummerStake.currentState == 2)
                        {
                            controller.tutorialAnimator.SetInteger("State", 1);
                            hummerTop.stateOnDeselect = hummerTop.GetCurrentCelId(hummerTop.currentCell);
                            hummerTop.stateOnSelect = hummerStake.GetCurrentCelId(hummerStake.currentCell);
                            hummerStake.stateOnDeselect = hummerStake.GetCurrentCelId(hummerStake.currentCell);
                            hummerStake.stateOnSelect = hummerTop.GetCurrentCelId(hummerTop.currentCell);
                        }
                    }
                }
            }
        }
    }
}
