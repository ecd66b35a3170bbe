using UnityEngine;

/// <summary>
/// Click has no behaviour yet.
/// </summary>
public class StoreItemController : MonoBehaviour
{
	public int packIndex;
	public string productName;

	public void Click(){
		
	}
}
