/*
 * Runs the 3x3 sliding puzzle for room 40. Pressing an item records its cell in id, x and y, and
 * releasing it tries the neighbours through CheckCell. ExchangeItems moves the item into an empty
 * neighbour, updates the records and the tutorial hint, then checks for a solution when the tween
 * ends. A solved grid fades out and opens the door to room 41.
 */
using UnityEngine;

public class Door040CellController : MonoBehaviour {

	public Door040Cell[] cells;
	/// <summary>
	/// Finds the cell whose current item has targetItem's name and splits its index into row y and
	/// column x; id 5 gives y 1, x 2. Door040Item.OnDown discards the returned cell and relies on
	/// these stored values.
	/// </summary>
	public Door040Cell GetCellByMatrixCoords(Door040Item targetItem){
		for (int i = 0; i < FIELD_SIZE * FIELD_SIZE; i++) {
			if (cells [i].currentElement != null) {
				if(targetItem.name == cells [i].currentElement.name){
					id = i;
				}
			}
		}
		y = id / FIELD_SIZE;
		x = id - y * FIELD_SIZE;
		return cells[int.Parse(targetItem.name.Substring(4))-1];
	}

	private static int FIELD_SIZE = 3;
	private int x;
	private int y;
	private int id;
	private int moveCount;
	private int count;

	private GameManager gameManager;
	public RoomController controller;
	public GameObject endPart;
	public GameObject back;
	public GameObject touch;
	public GameObject reset;
	/// <summary>
	/// Cell indices that the hint walks through, read by Tutorial.
	/// </summary>
	public int[] a;

	void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
	}

	public void CheckCell(int tempX, int tempY){
		// The target must stay inside the grid. From x 2, a step of +1 is rejected rather than
		// wrapping to the next row.
		if (x + tempX >= 0 && x + tempX < FIELD_SIZE && y + tempY >= 0 && y + tempY < FIELD_SIZE) {
			ExchangeItems(CoordsToId(x + tempX,y+tempY));
		}
	}

	private int CoordsToId(int x, int y){
		return y * FIELD_SIZE + x;
	}

	private void ExchangeItems(int currentCellId){
		// Only an empty cell accepts a move; an occupied neighbour is left alone.
		if (cells [currentCellId].currentElement == null) {
			// Tutorial runs first, while id still names the source cell.
			Tutorial ();
			AudioSource.PlayClipAtPoint (gameManager.sndPushToInventory, Camera.main.transform.position);
			Vector3 targetPosition = cells [currentCellId].transform.position;
			LeanTween.move (cells [id].currentElement.gameObject, targetPosition, 0.5f).setOnComplete (() => {
				CheckItems ();
			});
			// The records swap at once, before the tween ends, so the grid state is already
			// current when CheckItems runs.
			cells [currentCellId].currentElement = cells [id].currentElement;
			cells [id].currentElement = null;
		}
	}

	private void CheckItems(){
		for (int i = 0; i < cells.Length; i++) {
			// Stops at the first cell whose current item differs from its required one. Reaching
			// the last index means every cell matches; an empty cell counts as a match when its
			// required item is also null.
			if (cells [i].currentElement != cells [i].requiredElement) {
				break;
			}
			if (i == cells.Length - 1) {
				// The reset button is disabled so the solved grid cannot be reset during the
				// closing fades.
				reset.GetComponent<Collider>().enabled = false;
				LeanTween.alpha (endPart, 1, 0.5f).setOnComplete (() => {
					Invoke ("HidePuzzle", 1f);
				});
			}
		}
	}

	private void HidePuzzle(){
		AudioSource.PlayClipAtPoint (gameManager.sndMagic, Camera.main.transform.position);
		LeanTween.alpha (back, 0, 0.4f);
		LeanTween.alpha (endPart, 0, 0.5f);
		for (int i = 0; i < FIELD_SIZE * FIELD_SIZE; i++) {
			if (cells [i].currentElement != null) {
				LeanTween.alpha (cells [i].currentElement.gameObject, 0, 0.5f);
				cells [i].currentElement.GetComponent<Collider>().enabled = false;
			}
		}
		Invoke ("OpenThisDoor", 1f);
	}

	private void OpenThisDoor(){
		controller.OpenDoor();
		// A higher saved LastOpenedRoomID is never lowered.
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 41) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 41);
		}
		PlayerPrefs.SetInt ("Room041State", 1);
		PlayerPrefs.Save ();
		enabled = false;
	}

	/// <summary>
	/// Restores cell records only. Door040Reset moves the items back. Clearing count and moveCount
	/// restarts the hint path at cells[5].
	/// </summary>
	public void Reset(){
		for (int i = 0; i < FIELD_SIZE * FIELD_SIZE; i++) {
			cells [i].Restart ();
		}
		if (controller.tutorialAnimator.transform.localPosition.x == 0) {
			touch.transform.position = cells [5].transform.position;
		}
		count = 0;
		moveCount = 0;
	}

	/// <summary>
	/// Runs only while the tutorial animator sits at local x 0. a lists the expected source cells
	/// in order, moveCount counts moves, and count counts correct ones. After one wrong move
	/// moveCount and count differ, so the hint stays on the reset button until Reset.
	/// </summary>
	public void Tutorial(){
		if (controller.tutorialAnimator.transform.localPosition.x == 0) {
			if (id == a [count] && moveCount == count) {
				// With an a of length 3, the third correct move hides the hint instead of moving
				// it.
				if (count < a.Length-1) {
					  touch.transform.position = cells [a [count + 1]].transform.position;
					  count++;
				 } else {
					touch.SetActive (false);
				 }
			} else {
				  touch.transform.position = reset.transform.position;
			}
			moveCount++;
		}
	}
}
