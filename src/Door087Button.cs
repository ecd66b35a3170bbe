/*
 * Rotates puzzle parts through a loop of five slots when one of four buttons is clicked. Button n
 * (index j = n-1) splices mainCells[j] into the shared ring of four outer cells between
 * outerCells[(j+3)%4] and outerCells[j], and every part in that loop advances one slot: each part
 * is first moved to its next slot's position, then the part references are shifted to match.
 * Door087Cells' colliders are switched off before the move and back on after, which also runs the
 * solved check.
 */
using UnityEngine;

public class Door087Button : MonoBehaviour
{
    public int preCellId;
    public int currentCellId;
    public int nextCellId;
    public Door087Cells cells;
    public TutorialStar star;
    GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").
            GetComponent<GameManager>();
    }

    public void ClickButton1()
    {
        // Only button 1 completes the tutorial star.
        star.Complete();
        cells.DeactiveColliders();
        AudioSource.PlayClipAtPoint(gameManager.sndClick2,
                        Camera.main.transform.position);

        // The part in outerCells[3] enters the main slot, taking the rotation of the part leaving
        // it; that rotation is read before the leaving part is rotated below.
        cells.outerCells[3].part.transform.localPosition =
            cells.mainCells[0].transform.localPosition;
        cells.outerCells[3].part.transform.localRotation =
            cells.mainCells[0].part.transform.localRotation;

        // The leaving main part takes outerCells[0].part's rotation, read before that part moves
        // next; the remaining outer moves take the target cell's own rotation instead.
        cells.mainCells[0].part.transform.localPosition =
            cells.outerCells[0].transform.localPosition;
        cells.mainCells[0].part.transform.localRotation =
            cells.outerCells[0].part.transform.localRotation;

        // Outer parts step forward one cell each: 0 to 1, 1 to 2, 2 to 3.
        cells.outerCells[0].part.transform.localPosition =
            cells.outerCells[1].transform.localPosition;
        cells.outerCells[0].part.transform.localRotation =
            cells.outerCells[1].transform.localRotation;

        cells.outerCells[1].part.transform.localPosition =
            cells.outerCells[2].transform.localPosition;
        cells.outerCells[1].part.transform.localRotation =
            cells.outerCells[2].transform.localRotation;

        cells.outerCells[2].part.transform.localPosition =
            cells.outerCells[3].transform.localPosition;
        cells.outerCells[2].part.transform.localRotation =
            cells.outerCells[3].transform.localRotation;

        // The reference shift mirrors the moves above: the main slot gets the old outerCells[3]
        // part, each outer cell the part from the cell before it, and outerCells[0] the old main
        // part, held in possile.
        GameObject possile = cells.mainCells[0].part;
        cells.mainCells[0].part = cells.outerCells[3].part;
        cells.outerCells[3].part = cells.outerCells[2].part;
        cells.outerCells[2].part = cells.outerCells[1].part;
        cells.outerCells[1].part = cells.outerCells[0].part;
        cells.outerCells[0].part = possile;

        // Re-enables the buttons and runs the solved check.
        cells.ActiveColliders();
    }

    public void ClickButton2()
    {
        cells.DeactiveColliders();
        AudioSource.PlayClipAtPoint(gameManager.sndClick2,
                        Camera.main.transform.position);

        // Same loop as button 1 shifted by one: outerCells[0] enters mainCells[1], whose part
        // leaves to outerCells[1], and outer parts go 1 to 2, 2 to 3, 3 to 0.
        cells.outerCells[0].part.transform.localPosition =
            cells.mainCells[1].transform.localPosition;
        cells.outerCells[0].part.transform.localRotation =
            cells.mainCells[1].part.transform.localRotation;

        cells.mainCells[1].part.transform.localPosition =
            cells.outerCells[1].transform.localPosition;
        cells.mainCells[1].part.transform.localRotation =
            cells.outerCells[1].part.transform.localRotation;

        cells.outerCells[1].part.transform.localPosition =
            cells.outerCells[2].transform.localPosition;
        cells.outerCells[1].part.transform.localRotation =
            cells.outerCells[2].transform.localRotation;

        cells.outerCells[2].part.transform.localPosition =
            cells.outerCells[3].transform.localPosition;
        cells.outerCells[2].part.transform.localRotation =
            cells.outerCells[3].transform.localRotation;

        cells.outerCells[3].part.transform.localPosition =
            cells.outerCells[0].transform.localPosition;
        cells.outerCells[3].part.transform.localRotation =
            cells.outerCells[0].transform.localRotation;

        // References follow the same order, with possile carrying the old mainCells[1] part into
        // outerCells[1].
        GameObject possile = cells.mainCells[1].part;
        cells.mainCells[1].part = cells.outerCells[0].part;
        cells.outerCells[0].part = cells.outerCells[3].part;
        cells.outerCells[3].part = cells.outerCells[2].part;
        cells.outerCells[2].part = cells.outerCells[1].part;
        cells.outerCells[1].part = possile;

        cells.ActiveColliders();
    }

    public void ClickButton3()
    {
        cells.DeactiveColliders();
        AudioSource.PlayClipAtPoint(gameManager.sndClick2,
                        Camera.main.transform.position);

        // outerCells[1] enters mainCells[2], whose part leaves to outerCells[2]; outer parts go 2
        // to 3, 3 to 0, 0 to 1.
        cells.outerCells[1].part.transform.localPosition =
            cells.mainCells[2].transform.localPosition;
        cells.outerCells[1].part.transform.localRotation =
            cells.mainCells[2].part.transform.localRotation;

        cells.mainCells[2].part.transform.localPosition =
            cells.outerCells[2].transform.localPosition;
        cells.mainCells[2].part.transform.localRotation =
            cells.outerCells[2].part.transform.localRotation;

        cells.outerCells[2].part.transform.localPosition =
            cells.outerCells[3].transform.localPosition;
        cells.outerCells[2].part.transform.localRotation =
            cells.outerCells[3].transform.localRotation;

        cells.outerCells[3].part.transform.localPosition =
            cells.outerCells[0].transform.localPosition;
        cells.outerCells[3].part.transform.localRotation =
            cells.outerCells[0].transform.localRotation;

        cells.outerCells[0].part.transform.localPosition =
            cells.outerCells[1].transform.localPosition;
        cells.outerCells[0].part.transform.localRotation =
            cells.outerCells[1].transform.localRotation;

        // Example of one click: with part A in mainCells[2] and B in outerCells[1], afterwards B
        // is in mainCells[2] and A in outerCells[2].
        GameObject possile = cells.mainCells[2].part;
        cells.mainCells[2].part = cells.outerCells[1].part;
        cells.outerCells[1].part = cells.outerCells[0].part;
        cells.outerCells[0].part = cells.outerCells[3].part;
        cells.outerCells[3].part = cells.outerCells[2].part;
        cells.outerCells[2].part = possile;

        cells.ActiveColliders();
    }

    public void ClickButton4()
    {
        cells.DeactiveColliders();
        AudioSource.PlayClipAtPoint(gameManager.sndClick2,
                        Camera.main.transform.position);

        // outerCells[2] enters mainCells[3], whose part leaves to outerCells[3]; outer parts go 3
        // to 0, 0 to 1, 1 to 2.
        cells.outerCells[2].part.transform.localPosition =
            cells.mainCells[3].transform.localPosition;
        cells.outerCells[2].part.transform.localRotation =
            cells.mainCells[3].part.transform.localRotation;

        cells.mainCells[3].part.transform.localPosition =
            cells.outerCells[3].transform.localPosition;
        cells.mainCells[3].part.transform.localRotation =
            cells.outerCells[3].part.transform.localRotation;

        cells.outerCells[3].part.transform.localPosition =
            cells.outerCells[0].transform.localPosition;
        cells.outerCells[3].part.transform.localRotation =
            cells.outerCells[0].transform.localRotation;

        cells.outerCells[0].part.transform.localPosition =
            cells.outerCells[1].transform.localPosition;
        cells.outerCells[0].part.transform.localRotation =
            cells.outerCells[1].transform.localRotation;

        cells.outerCells[1].part.transform.localPosition =
            cells.outerCells[2].transform.localPosition;
        cells.outerCells[1].part.transform.localRotation =
            cells.outerCells[2].transform.localRotation;

        // Five clicks of one button bring each part of its loop back to the slot it started in.
        GameObject possile = cells.mainCells[3].part;
        cells.mainCells[3].part = cells.outerCells[2].part;
        cells.outerCells[2].part = cells.outerCells[1].part;
        cells.outerCells[1].part = cells.outerCells[0].part;
        cells.outerCells[0].part = cells.outerCells[3].part;
        cells.outerCells[3].part = possile;
        
        cells.ActiveColliders();
    }
}
