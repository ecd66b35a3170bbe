/*
 * One cell of room 79's gem puzzle. Tapping a cell that holds a gem selects it (the gem shrinks to
 * 0.7) when no cell is selected, or deselects it if it is the selected cell. Tapping an empty cell
 * pulls the gem from a selected neighbour listed in nextCells, restores its scale and asks the
 * controller to check the layout. The controller's IsNotPressed allows only one selection at a
 * time.
 */
using UnityEngine;

public class Door079Cell : MonoBehaviour
{
    public bool isPressed;
    public GameObject gem;
    public Door079CellsController cellController;
    public TutorialStar star;
    private GameManager gameManager;

    /// <summary>
    /// These are the cells whose gem may move into this one. Every entry must be assigned, because
    /// MoveGem reads isPressed on each entry without a null check.
    /// </summary>
    public Door079Cell [] nextCells = new Door079Cell[2];

	// Use this for initialization
	void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void PressCell()
    {
        if(gem != null && cellController.IsNotPressed())
        {
            AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
            if(star != null)
            {
                star.Complete();
            }
            isPressed = true;
            gem.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        }
        else if(gem != null && isPressed)
        {
            AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
            isPressed = false;
            gem.transform.localScale = Vector3.one;
        }
        // MoveGem runs on every tap, but it moves a gem only when this cell is empty.
        MoveGem();
    }

    void MoveGem()
    {
        for(int i =0; i< nextCells.Length; i++)
        {
            // Once a gem has moved in, gem is no longer null, so each call moves at most one gem.
            if (nextCells[i].isPressed && gem == null)
            {
                AudioSource.PlayClipAtPoint(gameManager.sndClick2, Camera.main.transform.position);
                nextCells[i].gem.transform.localPosition = nextCells[i].transform.localPosition;
                nextCells[i].gem.transform.localScale = Vector3.one;
                nextCells[i].isPressed = false;
                gem = nextCells[i].gem;
                nextCells[i].gem = null;
                gem.transform.localPosition = transform.localPosition;
                cellController.CheckPuzzle();
            }
        }
    }
}
