/*
 * Runs a swap puzzle in which items are dragged between cells. When every cell's CheckItem passes,
 * the fence fades out and the door opens. Items call GetCellId and CheckCombination after each
 * swap. The first Update that sees this room active shows every item's star, and does so once.
 */
using UnityEngine;

public class Door069CellController : MonoBehaviour {
	public Door069Cell[] cells;
	public RoomController controller;
	public GameObject fence;
	public GameObject switchLevelRegion;
	private GameManager gameManager;
	private bool isActive;

	void Start() {
		gameManager = GameManager.Instance;
	}
	
	void Update () {
		if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive) {
			isActive = true;
			for (int i = 0; i < cells.Length; i++) {
				cells[i].item.star.Show();
			}
		}
	}

	/// <summary>
	/// Matches by GameObject name, so item names must be unique across the cells. Returns -1 when
	/// no cell holds a matching item.
	/// </summary>
	public int GetCellId(Door069Item item) {
		for (int i = 0; i < cells.Length; i++) {
			if(item.name == cells[i].item.name) {
				return i;
			}
		}

		return -1;
	}

	public void CheckCombination() {
		for (int i = 0; i < cells.Length; i++) {
			if(cells[i].CheckItem()) {
				// Reached only when every earlier cell passed, because a failing cell breaks the
				// loop; with 4 cells, a pass at i = 3 opens the door.
				if(i >= cells.Length - 1) {
					OpenThisDoor();
				}
			} else {
				break;
			}
		}
	}

	private void OpenThisDoor() {
		for (int i = 0; i < cells.Length; i++) {
			cells[i].item.GetComponent<Collider>().enabled = false;
		}

		LeanTween.alpha(fence, 0f, 0.5f).setOnComplete(() => {
			switchLevelRegion.transform.localPosition = new Vector3(-0.55f, -0.55f, 0);
			controller.OpenDoor();
			
			if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 70)
				PlayerPrefs.SetInt("LastOpenedRoomID", 70);
			
			PlayerPrefs.SetInt("Room070State", 1);
			PlayerPrefs.Save();
			this.enabled = false;
		});
	}
}
