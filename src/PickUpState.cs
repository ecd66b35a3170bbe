/// <summary>
/// Values of PickedItem.currentState that callers name. 0 means the item still lies in the room.
/// </summary>
public static class PickUpState {
	public const int Backed = 0;
}
