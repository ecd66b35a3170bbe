using UnityEngine;

public class SwitchLevelController : tk2dUIBaseItemControl {
	GameManager gameManager;
	public GameObject arrow;
	public RoomController roomController;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}
		
	// Register OnClick callback
	void OnEnable()
  {
    if (uiItem)
    {
      uiItem.OnClick += Click;
    }
  }
  
  // Remove OnClick callback
  void OnDisable()
  {
    if (uiItem)
    {
      uiItem.OnClick -= Click;
    }
  }

  void Click()
  {
		// Moves on only when door state is 2 and game state is 0; otherwise a click does nothing.
		if (gameManager.GetDoorState() == DoorStates.OPEN && gameManager.GetGameState () == 0) {
			gameManager.GoToNextRoom ();			
			// Objects are hidden and the arrow turned off after switching, so it can't be clicked
			// again.
			roomController.HideObjects();
			arrow.SetActive(false);
		}
  }
}
