/*
 * Puzzle piece: a press selects its cell in the controller, a release tries the four neighbours,
 * and startPos keeps the Start position for resets.
 */
using UnityEngine;

public class Door040Item : MonoBehaviour {

	public Door040CellController cellController;
	private Vector2 prePos;
	public Vector2 startPos;
	private GameManager gameManager;

	void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		startPos = transform.localPosition;
	}

	public void RestartPosition(){
		transform.localPosition = startPos;
	}

	public void OnDown(){
		AudioSource.PlayClipAtPoint (gameManager.sndBeep, Camera.main.transform.position);
		cellController.GetCellByMatrixCoords (this);
	}

	public void OnRelease(){
		MoveItem ();
	}

	private void MoveItem(){
		// The order is previous row, previous column, next row, next column, since CheckCell adds
		// these offsets to the stored x and y.
		cellController.CheckCell(0,-1);
		cellController.CheckCell(-1,0);
		cellController.CheckCell(0,1);
		cellController.CheckCell(1,0);
	}
}
