using UnityEngine;
using GameAnalyticsSDK;

public class StoreButton : tk2dUIBaseItemControl
{
		public Animator storeAnimator;
		public Animator backgroundAnimator;

		GameManager gameManager;
		public TipsWindowTabController[] tabControllers;

		public Transform effect;

		const int steps = 36;
		public Vector3[] path = new Vector3[steps];

		public void MathCircle(){
		}
		

    void Start()
    {		
		// Needs an object tagged GameManager in the scene before Start runs.
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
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
    
    public void Click()
    {		
		// Hides the character before the store opens, then logs which room the store was opened
		// from.
		CharacterController.Instance.HideCharacter();
		StoreController.Instance.ShowStore();
		// Runs only on click, so the room must be active when the store is opened.
		GameAnalytics.NewDesignEvent("StoreShow", gameManager.GetActiveRoom().GetComponent<RoomController>().roomID);
    }

}
