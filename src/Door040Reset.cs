/*
 * Puzzle reset button: shows the puzzle 2 s after Start. On Reset it snaps every item to startPos
 * and then restores the cell records.
 */
using UnityEngine;

public class Door040Reset : MonoBehaviour {

	public Door040CellController cellController;
	public Door040Item[] itemsController;
	private GameManager gameManager;
	public GameObject puzzle;

	void Start(){
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		Invoke ("ActivePuzzle", 2f);
	}

	public void Reset(){
		AudioSource.PlayClipAtPoint (gameManager.sndClick2, Camera.main.transform.position);
		for (int i = 0; i < itemsController.Length; i++) {
			// Stops any tween still moving an item, so the tween cannot carry the item away after
			// the snap.
			LeanTween.cancel(itemsController[i].gameObject);
			itemsController[i].transform.localPosition = itemsController[i].startPos;
		}
		cellController.Reset ();
	}

	private void ActivePuzzle(){
		puzzle.SetActive (true);
	}
}
