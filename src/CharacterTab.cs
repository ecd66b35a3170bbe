/// <summary>
/// Tabs of the helper character's window. MESSAGE shows a room's hint message.
/// </summary>
public enum CharacterTab {
	MESSAGE
}
