/*
 * A glass ball in room 78. Tapping it while the door is closed and "Gun" is the active item
 * consumes the gun and switches the sprite to broken glass. The ball then drops 5 units, and only
 * after that drop does the key's collider become active. The ball's collider and this component
 * are then turned off.
 */
using UnityEngine;
using System;


public class Door078GlassBall : MonoBehaviour
{
    private GameManager gameManager;
    public Collider key;

	// Use this for initialization
	void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void Fire()
    {
        if (gameManager.GetDoorState() == DoorStates.CLOSED)
        {
            PickedItem picked = gameManager.GetInventoryController().GetActiveItem();
            // Tapping with an empty hand or any other item does nothing.
            if (picked != null && picked.name.Equals("Gun"))
            {
                gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
                AudioSource.PlayClipAtPoint(gameManager.sndGun, Camera.main.transform.position);
                GetComponent<tk2dSprite>().SetSprite("BrokenGlass");
                LeanTween.moveLocalY(gameObject, -5, 0.5f).setOnComplete(() => 
                {
                    key.enabled = true;
                });
                AudioSource.PlayClipAtPoint(gameManager.sndGlass, Camera.main.transform.position);
                GetComponent<Collider>().enabled = false;
                enabled = false;
            }
        }
        
    }



}
