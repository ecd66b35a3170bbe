using UnityEngine;
using System;

/// <summary>
/// An item the player can take. Rooms check it by its GameObject's name. currentState is 0 while
/// it lies in the room, 1 in the inventory and 2 when selected there.
/// </summary>
public class PickedItem : MonoBehaviour {

	// Hint "State" values put on the room's tutorialAnimator when the item is picked up, selected
	// and deselected.
	public int stateOnPickup;
	public int stateOnSelect;
	public int stateOnDeselect;

	// Combining: selected with combineWith tapped (or the other way round), both are replaced by
	// combineResult.
	public PickedItem combineWith;
	public PickedItem combineResult;

	[HideInInspector]
	public int currentState;
	[HideInInspector]
	public InventoryCell currentCell;

	public event Action OnPickup;
	public event Action OnSelect;
	public event Action OnUse;
	public event Action OnCombine;

	RoomController room;

	/// <summary>
	/// Tap on the item in the room: it goes into the first free cell. Works only while this
	/// component is enabled and the item still lies in the room.
	/// </summary>
	public void Click () {
		if (!enabled || currentState != 0) {
			return;
		}
		InventoryCell cell = GameManager.Instance.GetInventoryController ().GetFreeCell ();
		if (cell != null) {
			PutInto (cell);
		}
	}

	public void Deselect () {
		if (currentState == 0) {
			return;
		}
		if (currentState == 2) {
			currentState = 1;
		}
		SetHint (stateOnDeselect);
	}

	public int GetCurrentCelId (InventoryCell cell) {
		return cell != null ? cell.id : 0;
	}

	public void PutInto (InventoryCell cell) {
		// The room is looked up while the item still sits in it.
		GetRoom ();
		cell.currentItem = this;
		currentCell = cell;
		currentState = 1;
		transform.parent = cell.transform;
		transform.localPosition = Vector3.zero;
		// In the inventory the cell takes the taps.
		Collider itemCollider = GetComponent<Collider> ();
		if (itemCollider != null) {
			itemCollider.enabled = false;
		}
		SetHint (stateOnPickup);
		if (OnPickup != null) {
			OnPickup ();
		}
	}

	public void Select () {
		currentState = 2;
		SetHint (stateOnSelect);
		if (OnSelect != null) {
			OnSelect ();
		}
	}

	public void Used () {
		if (OnUse != null) {
			OnUse ();
		}
	}

	public void Combined () {
		if (OnCombine != null) {
			OnCombine ();
		}
		if (currentCell != null) {
			currentCell.currentItem = null;
			currentCell = null;
		}
		Destroy (gameObject);
	}

	RoomController GetRoom () {
		if (room == null) {
			room = GetComponentInParent<RoomController> ();
		}
		if (room != null) {
			return room;
		}
		GameObject activeRoom = GameManager.Instance.GetActiveRoom ();
		return activeRoom != null ? activeRoom.GetComponent<RoomController> () : null;
	}

	void SetHint (int state) {
		RoomController itemRoom = GetRoom ();
		if (itemRoom != null && itemRoom.tutorialAnimator != null) {
			itemRoom.tutorialAnimator.SetInteger ("State", state);
		}
	}
}
