/*
 * Holding the brick melts it over two seconds of total press time, with its alpha set to timer/2.
 * A click after it has fully melted and been released triggers the gem behind it. Example: after
 * 1.5 s of holding in total, timer is 0.5 and alpha is 0.25, and releasing keeps that progress.
 */
using UnityEngine;

public class Door059IceBrick : MonoBehaviour
{
    private bool isUsed = false;

    public Door059Gem gem;

    private GameManager gameManager;
    public RoomController controller;

    private float timer = 2f;

    void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public void OnDown()
    {
        AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);

        if(timer > 0)
        {
            isUsed = true;
        }
    }

    public void OnRelease()
    {
        isUsed = false;
    }

    public void ClickGem()
    {
        if(timer <= 0 && !isUsed)
        {
            gem.ClickGem();
            GetComponent<Collider>().enabled = false;
            this.enabled = false;
        }
    }

    private void Update()
    {
        if(isUsed && timer > 0)
        {
            timer -= Time.deltaTime;
            GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, timer/2);
        }
    }
}
