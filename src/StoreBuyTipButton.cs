using UnityEngine;

/// <summary>
/// Holds references only; it has no behaviour.
/// </summary>
public class StoreBuyTipButton : MonoBehaviour {
	
	public GameManager gameManager;
	public BalanceController balanceContoller;	
	public TipsWindowTabController tipsTabController;
	public Animator shopAnimator;
		
}
