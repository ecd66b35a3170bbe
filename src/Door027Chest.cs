/*
 * Opens the chest: refreshes the tutorial hint, plays a sound, shows the eye and fades both the
 * eye and the chest in; Door027Item calls this once the KeyGem has turned.
 */
using UnityEngine;

public class Door027Chest : MonoBehaviour
{
    public GameObject eye;

    private GameManager gameManager;
    public RoomController controller;
    public Door027Tutorial tutorialController;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

    public void OpenChest()
    {
        tutorialController.Tutorial();
        AudioSource.PlayClipAtPoint(gameManager.sndMagic, Camera.main.transform.position);
        eye.SetActive(true);
        LeanTween.alpha(gameObject, 1, 0.5f);
        LeanTween.alpha(eye, 1, 0.5f);
        this.enabled = false;
    }
}
