// Stand-in for the 2D Toolkit UI and sprite library: UI items that the host presses, moves and
// releases, the UI manager that raises OnInputUpdate each frame, and sprites that keep their
// current sprite (by name and by id in their collection) and colour.
using System;
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action OnDown;
	public event Action OnRelease;
	public tk2dUITouch Touch;

	// The host's part: a finger goes down at a screen point, moves, comes up, or taps.
	public void Press(Vector2 position) { Touch.position = position; if (OnDown != null) OnDown(); }
	public void Move(Vector2 position) { Touch.position = position; }
	public void Release() { if (OnRelease != null) OnRelease(); }
	public void Click() { if (OnClick != null) OnClick(); }
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;
	public event Action OnInputUpdate;

	public static tk2dUIManager Instance {
		get {
			if (instance == null) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			return instance;
		}
	}

	public static tk2dUIManager Instance__NoCreate { get { return instance == null ? null : instance; } }

	public Camera GetUICameraForControl(GameObject control) { return Camera.main; }

	void Update()
	{
		if (OnInputUpdate != null) OnInputUpdate();
	}
}

public class tk2dSprite : MonoBehaviour
{
	// The sprite collection's names; a sprite's id is its index here.
	public string[] collection = new string[0];
	public int spriteId;
	public string spriteName;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string name)
	{
		spriteName = name;
		int id = Array.IndexOf(collection, name);
		if (id >= 0) spriteId = id;
	}
}
