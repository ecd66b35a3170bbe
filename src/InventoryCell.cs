using UnityEngine;

/// <summary>
/// One inventory cell. Its id doubles as a hint "State" value (PickedItem.GetCurrentCelId).
/// </summary>
public class InventoryCell : MonoBehaviour {

	public int id;
	[HideInInspector]
	public PickedItem currentItem;

	/// <summary>
	/// Tap on the cell: selects or deselects its item, or combines it with the selected one.
	/// </summary>
	public void Click () {
		GameManager.Instance.GetInventoryController ().ClickCell (this);
	}

	/// <summary>
	/// Takes the item out of the cell. true uses it up: OnUse fires and the item is destroyed.
	/// false hands it back to the caller, who places it (room 49 puts a crystal on a stand).
	/// </summary>
	public void ExtractItem (bool isUse) {
		PickedItem item = currentItem;
		if (item == null) {
			return;
		}
		currentItem = null;
		item.currentCell = null;
		if (isUse) {
			item.Used ();
			Destroy (item.gameObject);
		} else {
			item.currentState = 0;
		}
	}
}
