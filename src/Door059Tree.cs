/*
 * Checks a sequence of apple values against validValue, resetting with a buzz on a wrong prefix or
 * on input that is too long. A full match sets tutorial State 4 and fades out hollowCover, and
 * only when that fade ends is the gem's collider enabled. It also switches off every apple
 * collider and disables this component.
 */
using UnityEngine;

public class Door059Tree : MonoBehaviour
{
    public Collider[] colliders;
    public string validValue;

    private string currentValue;
    private GameManager gameManager;
    public RoomController controller;

    public GameObject hollowCover;
    public GameObject gem;

    // Use this for initialization
    void Start()
    {
        currentValue = string.Empty;
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); ;
    }

    public void PutValue(string value)
    {
        currentValue += value;

        if (currentValue.Length > validValue.Length)
        {
            currentValue = string.Empty;
            AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
        }
        else
        {
            if (!validValue.Substring(0, currentValue.Length).Equals(currentValue))
            {
                currentValue = string.Empty;
                AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
            }
            else
            {
                if (validValue.Equals(currentValue))
                {                

                    controller.tutorialAnimator.SetInteger("State", 4);
                     LeanTween.alpha(hollowCover, 0f , 0.5f).setOnComplete(()=>{gem.GetComponent<Collider>().enabled = true;});
                    for (int i=0; i <colliders.Length; i++)
                    {
                        colliders[i].enabled = false;
                    }

                    this.enabled = false;
                }
            }
        }

        // The hint is set only while the input is shorter than validValue, so after a full match
        // no character past the end is read; after a reset it points at the first character again.
        // Each character of validValue must parse as an int.
        if (currentValue.Length < validValue.Length)
        {
            controller.tutorialAnimator.SetInteger("State", int.Parse(validValue.Substring(currentValue.Length, 1)));
        }
    }


}
