using UnityEngine;

/// <summary>
/// One tab of the store window (help or skip). StoreController shows and hides its gameObject.
/// </summary>
public class TipsWindowTabController : MonoBehaviour {
}
