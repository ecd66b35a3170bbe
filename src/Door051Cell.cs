/*
 * At Start, each cell takes the gear lying within 0.3 units of it. The last match wins, and with
 * no match the assigned gear stays. On RotateGear it turns that gear a quarter turn and then asks
 * the controller to check the combination.
 */
using UnityEngine;

public class Door051Cell : MonoBehaviour
{
    public Door051Gear gear;
    public Door051GearsController gearsController;

    private GameManager gameManager;
    

    private void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        for (int i = 0; i < gearsController.gears.Length; i++)
        { 
            if (Vector2.Distance(transform.position, gearsController.gears[i].transform.position) < 0.3f)
            {
                gear = gearsController.gears[i];
            }
        }
    }

    public void RotateGear()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndPushToInventory, Camera.main.transform.position);
        // The gear's collider is off during the 0.3 s turn, so it cannot be grabbed mid-rotation.
        gear.GetComponent<Collider>().enabled = false;
        LeanTween.rotateZ(gear.gameObject, gear.transform.localEulerAngles.z + 90f, 0.3f).setOnComplete(() =>
        {
            gear.GetComponent<Collider>().enabled = true;
            gearsController.CheckCombination();
        });
    }
}
