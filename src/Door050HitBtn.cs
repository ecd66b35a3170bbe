/*
 * Runs the hero side of the room-50 fight. A click attacks the elemental for 2 and starts a 2 s
 * cooldown. The elemental's strikes come back through ElementalHit, and Update refills both life
 * bars when the hero loses. The first click sets isUsed, which lets Door050Elemental start
 * attacking.
 */
using UnityEngine;

public class Door050HitBtn : MonoBehaviour
{
    public Door050Elemental elementalController;
    public GameObject notReady;
    public GameObject life;
    public tk2dSprite heroLifeLine;
    public GameObject[] grands;

    public RoomController controller;

    public bool isUsed;
    [HideInInspector]
    public int health = 22;
    private int damage = 2;

    public TutorialStar star;
    private GameManager gameManager;
    private bool isActive;

    void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            star.Show();
        }

        // A lost fight restarts with both sides at 22 rather than ending, and both bars are
        // rescaled.
        if(health <= 0)
        {
            health = 22;
            heroLifeLine.scale = new Vector3(1f, health, 1f);
            elementalController.health = 22;
            elementalController.lifeLine.scale = new Vector3(1f, health, 1f);
        }
        else if(health > 0 && !elementalController.isHit && GetComponent<Collider>().enabled)
        {
            controller.tutorialAnimator.SetInteger("State", 4);
        }
    }

    private void Start()
    {
        gameManager = GameManager.Instance;
    }

    public void ClickHitBtn()
    {
        if (!isUsed)
        {
            isUsed = true;
            star.Complete();
        }
        // The collider stays off for the 2 s cooldown. With 22 elemental health and 2 damage, the
        // 11 clicks needed take at least 20 s from first to last.
        GetComponent<Collider>().enabled = false;
        LeanTween.alpha(notReady, 1f, 0.2f);
        elementalController.Hit(damage);
        Invoke("ReadyHit", 2f);
    }

    private void ReadyHit()
    {
        // After the finishing blow the button is not turned back on.
        if (elementalController.health > 0)
        {
            LeanTween.alpha(notReady, 0f, 0.2f).setOnComplete(() =>
            {
                GetComponent<Collider>().enabled = true;
                if (!elementalController.isHit)
                {
                    controller.tutorialAnimator.SetInteger("State", 4);
                }
            });
        }
    }

    public void ElementalHit(int damage)
    {
        if(health > 0)
        {
            AudioSource.PlayClipAtPoint(gameManager.sndBlow, Camera.main.transform.position);
            HitEffect();
            health -= damage;
            heroLifeLine.scale = new Vector3(1f, health, 1f);
        }
    }

    private void HitEffect()
    {
        // grands needs at least four entries. Each one flashes to 0.4 alpha in 0.2 s and then
        // fades out over 0.5 s.
        LeanTween.alpha(grands[0], 0.4f, 0.2f).setOnComplete(() =>
        {
            LeanTween.alpha(grands[0], 0, 0.5f);
        });

        LeanTween.alpha(grands[1], 0.4f, 0.2f).setOnComplete(() =>
        {
            LeanTween.alpha(grands[1], 0, 0.5f);
        });

        LeanTween.alpha(grands[2], 0.4f, 0.2f).setOnComplete(() =>
        {
            LeanTween.alpha(grands[2], 0, 0.5f);
        });

        LeanTween.alpha(grands[3], 0.4f, 0.2f).setOnComplete(() =>
        {
            LeanTween.alpha(grands[3], 0, 0.5f);
        });
    }
}
