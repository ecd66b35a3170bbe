/// <summary>
/// Values of GameManager.GetDoorState(). Callers compare them with int literals, so these are
/// int constants, not an enum.
/// </summary>
public static class DoorStates {
	// The active room's door is shut: its puzzle still takes input.
	public const int CLOSED = 0;
	// RoomController.OpenDoor() was called; the next-room arrow works.
	public const int OPEN = 2;
}
