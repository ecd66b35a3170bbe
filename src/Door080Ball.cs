/*
 * The tilt-controlled ball in room 80. While it is not held, Update pushes its Rigidbody with the
 * device's accelerometer x and y. Pressing the ball freezes it by making it kinematic. If it is
 * within 0.1 local units of any button at that moment, it flags a correct press and asks the
 * controller to check. Releasing restores physics unless the puzzle is complete or the object is
 * inactive.
 */
using UnityEngine;

public class Door080Ball : tk2dUIBaseItemControl
{
    private GameManager gameManager;
    private bool isPress;
    public Door080BallController ballController;
    public GameObject [] buttons;
    public bool isRightPress;

	// Use this for initialization
	void Start () 
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    #region UI
    private void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnDown += OnDown;
            uiItem.OnRelease += OnRelease;
        }
    }

    private void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnDown -= OnDown;
            uiItem.OnRelease -= OnRelease;
        }
    }

    public void OnDown()
    {
        isPress = true;
        AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
        for(int i =0; i < buttons.Length; i ++)
        {
            // The comparison uses Vector2, so z is ignored. Positions are local, so the ball and
            // the buttons must share a parent space.
            if (Vector2.Distance(transform.localPosition, buttons[i].transform.localPosition) < 0.1f) 
            {
                isRightPress = true;
                ballController.CheckBall();
            }
        }
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void OnRelease()
    {
        // CheckBall sets isComplete before calling OnRelease, so that call leaves the ball
        // kinematic and flagged.
        if(gameObject.activeSelf && !ballController.isComplete)
        {
            isRightPress = isPress = false;
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
    #endregion

    void Update()
    {
        // The room id is fixed at 80 here rather than read from a controller.
        if (gameManager.GetActiveRoomId() == 80 && !isPress)
        {
            // Force is acceleration times 1.5. For example, a tilt of (0.2, -0.4) gives a force of
            // (0.3, -0.6).
            Vector3 dir = new Vector3(Input.acceleration.x * 1.5f, Input.acceleration.y * 1.5f, 0);
            GetComponent<Rigidbody>().AddForce(dir);
        }
    }
}
