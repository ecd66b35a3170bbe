/*
 * Chooses the tutorial hints for this room. On the first Update with the room active, it shows
 * three stars once and completes them on the sword pickup, the key pickup and the key's use.
 * Tutorial is called by the chest and the shield and sets the animator State from which items are
 * already used.
 */
using UnityEngine;

public class Door027Tutorial : MonoBehaviour
{
    public Door027Item leftEye;
    public Door027Item rightEye;
    public Door027Item heart;
    public Door027Item keyGem;

    public PickedItem sword;
    public PickedItem key;
    public RoomController controller;

    public TutorialStar starSword;
    public TutorialStar starKey;
    public TutorialStar starLock;
    private bool isActive;

    private void Update()
    {
        if (GameManager.Instance.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;

            starSword.Show();
            sword.OnPickup += () => 
            {
                starSword.Complete();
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
    /// <summary>
    /// Items are checked in the order left eye, right eye, heart, key; for example, a used left eye
    /// with an unused right eye gives State 4. When every item is used and key.currentState is not
    /// 0, no State is set.
    /// </summary>
    public void Tutorial()
    {
        if (!leftEye.isUsed)
        {
            if (!keyGem.isUsed)
            {
                controller.tutorialAnimator.SetInteger("State", 2);
            }
            else
            {
                controller.tutorialAnimator.SetInteger("State", 3);
            }
        }
        else if (!rightEye.isUsed)
        {
            controller.tutorialAnimator.SetInteger("State", 4);

        }
        else if (!heart.isUsed)
        {
            if (sword.currentState == 0)
            {
                controller.tutorialAnimator.SetInteger("State", 5);
            }
            else
            {
                controller.tutorialAnimator.SetInteger("State", 1);

                // Once the sword is no longer in state 0, the hint switches to 6 while the sword
                // is selected and back to 1 when it is deselected.
                sword.stateOnSelect = 6;
                sword.stateOnDeselect = 1;
            }
            


        }
        else if (key.currentState == 0)
        {
            controller.tutorialAnimator.SetInteger("State", 7);

        }
    }
}
