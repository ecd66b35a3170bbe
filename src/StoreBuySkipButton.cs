using UnityEngine;
using GameAnalyticsSDK;

public class StoreBuySkipButton : MonoBehaviour {
	
	public GameManager gameManager;
	public BalanceController balanceContoller;
	public Animator[] animators;
	public Animator shopAnimator;

	public void BuyTip(){		
			AdsManager.Instance.ShowNonSkippableVideo (() => {			
				GameAnalytics.NewDesignEvent("BuySkip", gameManager.GetActiveRoom().GetComponent<RoomController>().roomID);
				// Raises the unlocked room to the next one but never lowers it.
				if(PlayerPrefs.GetInt("LastOpenedRoomID", 1) < gameManager.GetActiveRoom().GetComponent<RoomController>().roomID + 1){
					PlayerPrefs.SetInt("LastOpenedRoomID", gameManager.GetActiveRoom().GetComponent<RoomController>().roomID + 1);
				}
				// Saves the next room's state, as a solved room does; the key pads the ID to three digits, so skipping room 7 saves Room008State.
				PlayerPrefs.SetInt("Room" + string.Format("{0, 3:D3}", gameManager.GetActiveRoom().GetComponent<RoomController>().roomID + 1) + "State", 1);
				// Progress is saved before the door opens.
				PlayerPrefs.Save();
				gameManager.GetActiveRoom().GetComponent<RoomController>().OpenDoor();
				StoreController.Instance.HideStore();
			});
	}

}
