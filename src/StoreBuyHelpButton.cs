using UnityEngine;
using GameAnalyticsSDK;

public class StoreBuyHelpButton : MonoBehaviour {
	
	GameManager gameManager;
	public BalanceController balanceContoller;
	public TipsWindowTabController tipsTabController;
	public Animator shopAnimator;
	public Animator[] animators;
	
	void Start()
	{
		gameManager = GameManager.Instance;
	}

	public void BuyTip(){
		// Everything here runs only after the rewarded video completes.
		AdsManager.Instance.ShowNonSkippableVideo (() => {
			// Reset runs before the hint so the tutorial starts fresh.
			TutorialManager.Instance.Reset();
		// A room with a tutorial animator gets a video or a moved animator; otherwise the
		// character shows the room's message.
		if(gameManager.GetActiveRoom().GetComponent<RoomController>().tutorialAnimator != null){
			if(gameManager.GetActiveRoom().GetComponent<RoomController>().tutorialAnimator.GetComponent<VideoTutorial>() != null){
				gameManager.GetActiveRoom().GetComponent<RoomController>().tutorialAnimator.GetComponent<VideoTutorial>().ShowVideoTutorial();
			}else{
				// Keeps the current y, sets x to 0 and z to -50.
				gameManager.GetActiveRoom().GetComponent<RoomController>().tutorialAnimator.gameObject.transform.localPosition = new Vector3(0, gameManager.GetActiveRoom().GetComponent<RoomController>().tutorialAnimator.gameObject.transform.localPosition.y, -50);
			}
		}else {
			CharacterController.Instance.ShowCharacter(gameManager.GetActiveRoom().GetComponent<RoomController>().tutorialMessageId, CharacterTab.MESSAGE);
		}			
		GameAnalytics.NewDesignEvent("BuyHelp", gameManager.GetActiveRoom().GetComponent<RoomController>().roomID);
		StoreController.Instance.HideStore ();
		});
	}

}
