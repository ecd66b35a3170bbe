/*
 * Slides a cylinder between local X 0.7 and -0.5 on request, unless a locker blocks it:
 * MoveCylinder gets a lock value for this cylinder from Door085Controller and moves only if no
 * locker's lockState or bottomPartLockState equals it.
 */
using UnityEngine;
public class Door085Cylinder : MonoBehaviour
{
    public Door085Locker[] lockerControllers;
    public Door085Controller controller;
    public TutorialStar star;
    private static int RIGHT = 0;
    private static  int LEFT = 1;
    /// <summary>
    /// Holds 0 or 1; the switch reads it as raw numbers and flips it after each move, and any other
    /// value makes the switch do nothing.
    /// </summary>
    public int cylinderState = RIGHT;
    GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").
            GetComponent<GameManager>();
    }

    public void MoveCylinder()
    {
        // Completes the tutorial star even when a locker then blocks the move.
        star.Complete();

        int lockCase = controller.GetCylinderState(this);

        // Reaching the last index means no locker matched; an empty array never moves the
        // cylinder.
        for (int i = 0; i < lockerControllers.Length; i++)
        {
            if(lockerControllers[i].lockState == lockCase
                || lockerControllers[i].bottomPartLockState == lockCase)
            {
                break;
            }
            else if (i >= lockerControllers.Length - 1)
            {
                AudioSource.PlayClipAtPoint(gameManager.sndClick2,
                        Camera.main.transform.position);
                // Off for the 0.4 s slide; the tween's completion re-enables it.
                GetComponent<Collider>().enabled = false;
                switch (cylinderState)
                {
                    case 0:
                        LeanTween.moveLocalX(gameObject, -0.5f, 0.4f).setOnComplete(()=> {
                            GetComponent<Collider>().enabled = true;
                        });
                        cylinderState = LEFT;
                        break;
                    case 1:
                        LeanTween.moveLocalX(gameObject, 0.7f, 0.4f).setOnComplete(() => {
                            GetComponent<Collider>().enabled = true;
                        }); ;
                        cylinderState = RIGHT;
                        break;
                    default:
                        break;
                }
            }
        }
        
    }
}
