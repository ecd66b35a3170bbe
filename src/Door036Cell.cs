/*
 * Tracks which crystal sits in a grid cell and moves that crystal onto a neighbouring cell's local
 * position. Start records the first crystal and its position so that ResetCurrentCry can restore
 * both. MoveCrystall moves only the transform and leaves currentCrystall unchanged.
 */
using UnityEngine;

public class Door036Cell : MonoBehaviour {
    public Door036Cell[] nextCell;
    public Door036Crystall currentCrystall;
    public Door036Crystall correctCrystall;
    Door036Crystall startCrystall;
    Vector2 startPosition;

    void Start () {
        startCrystall = currentCrystall;
        if (startCrystall != null) {
            startPosition = currentCrystall.transform.localPosition;
        }
    }

    public void ResetCurrentCry () {
        currentCrystall = startCrystall;
        if (currentCrystall != null) {
            currentCrystall.transform.localPosition = startPosition;
        }
    }

    public void MoveCrystall (int i) {
        if (currentCrystall != null) {
            // With a single neighbour, the index i is ignored and nextCell[0] is used. With
            // several neighbours, i picks the target.
            if (nextCell.Length > 1) {
                currentCrystall.transform.localPosition = nextCell[i].transform.localPosition;
            } else {
                currentCrystall.transform.localPosition = nextCell[0].transform.localPosition;
            }
        }
    }
}
