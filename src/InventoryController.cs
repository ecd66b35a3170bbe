using UnityEngine;

/// <summary>
/// The inventory: a row of cells set by the scene. An item in a cell is held (state 1) or selected
/// (state 2); at most one item is selected, and that item is the active one the rooms use.
/// </summary>
public class InventoryController : MonoBehaviour {

	public InventoryCell[] cells;

	/// <summary>
	/// The cell whose item is selected, or null.
	/// </summary>
	public InventoryCell GetActiveCell () {
		if (cells == null) {
			return null;
		}
		foreach (InventoryCell cell in cells) {
			if (cell.currentItem != null && cell.currentItem.currentState == 2) {
				return cell;
			}
		}
		return null;
	}

	/// <summary>
	/// The selected item, or null.
	/// </summary>
	public PickedItem GetActiveItem () {
		InventoryCell cell = GetActiveCell ();
		return cell != null ? cell.currentItem : null;
	}

	/// <summary>
	/// Empties every cell; the items held are destroyed without being used.
	/// </summary>
	public void CleanUp () {
		if (cells == null) {
			return;
		}
		foreach (InventoryCell cell in cells) {
			if (cell.currentItem != null) {
				PickedItem item = cell.currentItem;
				cell.currentItem = null;
				item.currentCell = null;
				Destroy (item.gameObject);
			}
		}
	}

	public InventoryCell GetFreeCell () {
		if (cells == null) {
			return null;
		}
		foreach (InventoryCell cell in cells) {
			if (cell.currentItem == null) {
				return cell;
			}
		}
		return null;
	}

	/// <summary>
	/// A tap on a cell. Its item is deselected if it was selected, combined with the selected item
	/// if the two make something, and otherwise selected in place of the selected one.
	/// </summary>
	public void ClickCell (InventoryCell cell) {
		PickedItem item = cell.currentItem;
		if (item == null) {
			return;
		}
		PickedItem active = GetActiveItem ();
		if (active == item) {
			item.Deselect ();
			return;
		}
		if (active != null) {
			PickedItem product = Product (active, item);
			if (product != null) {
				Combine (active, item, product);
				return;
			}
			active.Deselect ();
		}
		item.Select ();
	}

	PickedItem Product (PickedItem first, PickedItem second) {
		if (first.combineWith == second && first.combineResult != null) {
			return first.combineResult;
		}
		if (second.combineWith == first && second.combineResult != null) {
			return second.combineResult;
		}
		return null;
	}

	/// <summary>
	/// Both parts fire OnCombine and are destroyed; the product takes the cell of the part that was
	/// selected.
	/// </summary>
	void Combine (PickedItem first, PickedItem second, PickedItem product) {
		InventoryCell cell = first.currentCell;
		first.Combined ();
		second.Combined ();
		product.gameObject.SetActive (true);
		product.PutInto (cell);
	}
}
