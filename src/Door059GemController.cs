/*
 * Waits until every gem has reached its valid position, then fades the gems out, opens the door
 * and records room 60 as reached. Update shows the gems' tutorial stars once, when this room
 * becomes active, and each CheckGems call also advances the tutorial hint.
 */
using UnityEngine;

public class Door059GemController : MonoBehaviour
{
    public Door059Gem[] gems;
    public RoomController controller;

    private GameManager gameManager;
    private bool isActive = false;

    // Use this for initialization
    void Start()
    {
        gameManager = GameManager.Instance;
    }

    private void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            for (int i = 0; i < gems.Length; i++)
            {
                gems[i].star.Show();
            }
        }
    }

    public void CheckGems()
    {
        // Stops at the first gem not yet placed; reaching the last index means every gem is
        // placed. With an empty array the door never opens.
        for(int i =0; i < gems.Length; i++)
        {
            if(!gems[i].isRightPos)
            {
                break;
            }

            if(i + 1 >= gems.Length)
            {
                //ALL
                controller.tutorialAnimator.SetInteger("State", 0);
                OpenThisDoor();
            }
        }

        if (!controller.IsCompleteLevel())
        {
            Tutorial();
        }
    }

    /// <summary>
    /// Hints follow gem order: State 7 once gem 0 is placed, 5 once gems 0 and 1 are, and 8 once
    /// the first three are. A later gem placed before gem 0 leaves the hint unchanged.
    /// </summary>
    void Tutorial()
    {
        if (gems[0].isRightPos)
        {
            controller.tutorialAnimator.SetInteger("State", 7);

            if (gems[1].isRightPos)
            {
                controller.tutorialAnimator.SetInteger("State", 5);

                if (gems[2].isRightPos)
                {
                    controller.tutorialAnimator.SetInteger("State", 8);
                }
            }
        }
    }

    private void OpenThisDoor()
    {
        for (int i=0; i< gems.Length; i++)
        {
            LeanTween.alpha(gems[i].gameObject, 0f , 0.8f);
        }

        controller.OpenDoor();

        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 60)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 60);
        }

        PlayerPrefs.SetInt("Room060State", 1);
        PlayerPrefs.Save();

        this.enabled = false;
    }
}
