/*
 * The lock on room 78's door. Tapping it while the door is closed and "Key" is the active item
 * consumes the key. The locker then slides down 1.5 units and fades out over 0.5 s, after which
 * the door opens and progress toward room 79 is saved. The key's pickup event, subscribed once in
 * Start, completes the key's tutorial star.
 */
using UnityEngine;
using System;

public class Door078OpenLock : MonoBehaviour
{
    private GameManager gameManager;
    public RoomController controller;
    public GameObject locker;
    public TutorialStar starKey;
    public TutorialStar starLock;
    public PickedItem key;

	// Use this for initialization
	void Start () 
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        key.OnPickup += () => 
        {
            starKey.Complete();
        };
	}

    public void ClickDoor()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem activeItem = gameManager.GetInventoryController().GetActiveItem();

            if (activeItem != null && activeItem.name.Equals("Key"))
            {
                starLock.Complete();
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
                // The door opens from the move tween's callback. The fade below has the same
                // duration, so both finish together.
                LeanTween.moveLocalY(locker,-1.5f,0.5f).setOnComplete(()=> 
                {
                    OpenThisDoor();
                });
                LeanTween.alpha(locker, 0, 0.5f);
            }
        }
    }

    void OpenThisDoor()
    {
        controller.OpenDoor();
        // Progress only moves forward: a stored value of 78 becomes 79, a higher value is kept,
        // and a missing key counts as 1.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 79)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 79);
        }
        PlayerPrefs.SetInt("Room079State", 1);
        PlayerPrefs.Save();
        enabled = false;
    }
}
