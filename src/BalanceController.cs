using UnityEngine;

/// <summary>
/// The store's balance display. The store buttons only hold a reference to it.
/// </summary>
public class BalanceController : MonoBehaviour {
}
