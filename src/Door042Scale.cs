/*
 * A fixed six-slot pan: items go into the first empty slot, are removed by name match, and their
 * weights are summed for the balance check.
 */
using UnityEngine;

public class Door042Scale : MonoBehaviour {
	
	public Door042Item[] items = new Door042Item[6];
	public Door042WeightController weightController;
	public int scaleWeight;
	
	private GameManager gameManager;
	
	void Start () 
	{
		gameManager = GameManager.Instance;
	}
	
	public void AddedObject(Door042Item item) 
	{
		// Nothing is recorded once the puzzle is open, and nothing is recorded when every slot is
		// taken.
		if (weightController.isOpen == false) {
			for (int i=0; i<items.Length; i++) {
				if (items[i] == null) {
					items[i] = item;
					item.onScales = true;
					items[i].transform.localPosition = new Vector3(0f, 0.1f, -1f);
					break;
				}
			}
		}
	}
	
	public void DeleteObject(Door042Item item) 
	{
		for (int i=0; i<items.Length; i++) {
			// Matching is by object name, and only the first matching slot is cleared.
			if (items[i] != null && items[i].name == item.name) {
				item.onScales = false;
				items[i] = null;
				break;
			}
		}
	}
	
	public int GetScaleWeight()
	{
		scaleWeight = 0;
		for (int i=0; i<items.Length; i++) {
			if (items[i] != null) {
				scaleWeight += items[i].weightItem;
			}
		}
		
		return scaleWeight;
	}
}
