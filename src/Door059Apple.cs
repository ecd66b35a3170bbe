/*
 * A click plays a chime and hands this apple's value string to the tree, which checks the growing
 * sequence.
 */
using UnityEngine;

public class Door059Apple : MonoBehaviour
{
    public string value;
    public Door059Tree tree;
    private GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void ClickApple()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndCrystal, Camera.main.transform.position);
        tree.PutValue(value);
    }


}
