/*
 * Drives the player's side of the room 88 fight: the hit button damages the elemental and then
 * cools down for 2 s, ElementalHit takes damage from landed strikes and flashes the four grands
 * objects, and Update restores both fighters to full health when the hero's health runs out,
 * restarting the fight.
 */
using UnityEngine;

public class Door088HitBtn : MonoBehaviour
{
    public Door088Elemental elementalController;
    public GameObject notReady;
    public GameObject life;
    [HideInInspector]
    public int health = 22;
    public tk2dSprite heroLifeLine;
    int damage = 2;
    public GameObject[] grands;
    public RoomController controller;
    public TutorialStar star;
    bool isActive;
    GameManager gameManager;

    void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            star.Show();
        }

        // Losing resets both healths to 22; the elemental's bar uses the hero's just-reset value,
        // which is also 22.
        if (health <= 0)
        {
            health = 22;
            heroLifeLine.scale = new Vector3(1f, health, 1f);
            elementalController.health = 22;
            elementalController.lifeLine.scale = new Vector3(1f, health, 1f);
        }else if (health > 0 && !elementalController.isHit && GetComponent<Collider>().enabled)
        {
            // State 4 is set only while the button is usable and no strike is in progress.
            controller.tutorialAnimator.SetInteger("State", 4);
        }
    }

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").
            GetComponent<GameManager>();
    }

    public void ClickHitBtn()
    {
        star.Complete();
        // Stays disabled for the 2 s cooldown until ReadyHit.
        GetComponent<Collider>().enabled = false;
        LeanTween.alpha(notReady, 1f, 0.2f);
        elementalController.Hit(damage);
        Invoke("ReadyHit", 2f);
    }

    void ReadyHit()
    {
        // Once the elemental is dead the button stays disabled and notReady stays visible.
        if(elementalController.health > 0)
        {
            LeanTween.alpha(notReady, 0f, 0.2f).setOnComplete(() => {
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
        // Ignored once health is not positive; Update's reset brings it back to 22.
        if (health > 0)
        {
            AudioSource.PlayClipAtPoint(gameManager.sndBlow,
                        Camera.main.transform.position);
            HitEffect();
            health -= damage;
            heroLifeLine.scale = new Vector3(1f, health, 1f);
        }
    }

    void HitEffect()
    {
        // Each of the first four grands fades to 0.4 alpha in 0.2 s and back to 0 over 0.5 s, so
        // grands needs at least four entries.
        LeanTween.alpha(grands[0], 0.4f, 0.2f).setOnComplete(() => {
            LeanTween.alpha(grands[0], 0, 0.5f);
        });
        LeanTween.alpha(grands[1], 0.4f, 0.2f).setOnComplete(() => {
            LeanTween.alpha(grands[1], 0, 0.5f);
        });
        LeanTween.alpha(grands[2], 0.4f, 0.2f).setOnComplete(() => {
            LeanTween.alpha(grands[2], 0, 0.5f);
        });
        LeanTween.alpha(grands[3], 0.4f, 0.2f).setOnComplete(() => {
            LeanTween.alpha(grands[3], 0, 0.5f);
        });
    }
}
