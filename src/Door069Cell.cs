using UnityEngine;

/// <summary>
/// One cell of the tile puzzle. item is the tile it holds now, set in the scene at first and
/// swapped by Door069Item; correctItem is the tile it must hold, set in the scene.
/// </summary>
public class Door069Cell : MonoBehaviour {
	public Door069Item item;
	public Door069Item correctItem;

	public bool CheckItem() {
		return item == correctItem;
	}
}
