/*
 * Runs the enemy side of the room-50 fight. After the hero's attack button has been used, Update
 * counts down a timer and launches a random ElementalStrike. That plays a wind-up, lights one or
 * two of the three buttons, and schedules Hit. Hit checks the button the player picked against the
 * pattern and damages the hero through Door050HitBtn. Hit(int) is the reverse path, where the hero
 * damages this elemental. At 0 health, Update fades the elemental out, slides the hero pieces
 * away, and opens the next door.
 */
using UnityEngine;

public class Door050Elemental : MonoBehaviour
{
    public tk2dSprite lifeLine;
    /// <summary>
    /// Current attack pattern, 1 to 6. It is chosen in ElementalStrike and read in Hit when the
    /// strike lands.
    /// </summary>
    private int switcher;

    public GameObject leftBtn;
    public GameObject frontBtn;
    public GameObject rightBtn;

    public RoomController controller;

    private GameManager gameManager;

    public Door050HitBtn heroController;

    [HideInInspector]
    public int usedBtn;
    public GameObject[] elementalParts;

    private bool isDead;
    [HideInInspector]
    public bool isHit;

    [HideInInspector]
    public int health = 22;
    /// <summary>
    /// Seconds until the next strike. It starts at 1, so the first attack comes about a second
    /// after the hero first attacks.
    /// </summary>
    private float timer = 1f;
    /// <summary>
    /// Against 22 hero health, 11 landed strikes empty the hero's bar.
    /// </summary>
    private int elementalDamage = 2;

    private void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

    }

    private void ElementalStrike()
    {
        // Random.Range with int arguments excludes the upper bound, so switcher is 1 to 6.
        // Clearing usedBtn below means only a press made during this strike counts.
        switcher = Random.Range(1, 7);
        usedBtn = 0;
        switch (switcher)
        {
            // Patterns 1 to 3 each light one button: left, front, right. Patterns 4 to 6 light
            // two: front and right, front and left, right and left.
            case 1:
                {
                    LeanTween.moveLocalX(gameObject, -0.5f, 0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                    {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 2);
                        LeanTween.alpha(leftBtn, 1f, 0.1f).setOnComplete(() =>
                        {
                            LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                            {
                                // From strike start to Hit this takes 0.1 + 0.1 + 0.3 + 1 = 1.5 s.
                                // The other patterns take 1.2 to 1.5 s; for pattern 2 that is 0.3
                                // + 0.1 + 0.8. Adding Hit's 0.4 s recovery stays under the 2.5 s
                                // minimum gap, so one strike finishes before the next begins.
                                Invoke("Hit", 1f);
                            });

                        });
                    });
                }
                break;
            case 2:
                {
                    LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f).setOnComplete(() =>
                    {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 3);
                        LeanTween.alpha(frontBtn, 1f, 0.1f).setOnComplete(() =>
                        {
                            Invoke("Hit", 0.8f);
                        });
                    });
                }
                break;
            case 3:
                {
                    LeanTween.moveLocalX(gameObject, 0.5f, 0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                    {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 2);
                        LeanTween.alpha(rightBtn, 1f, 0.1f).setOnComplete(() =>
                        {
                            LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                            {
                                Invoke("Hit", 1f);
                            });

                        });
                    });
                }
                break;
            case 4:
                {
                    LeanTween.moveLocalX(gameObject, 0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                    {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 1);
                        LeanTween.moveLocalX(gameObject, 0, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                        {
                            LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f).setOnComplete(() =>
                            {
                                LeanTween.alpha(frontBtn, 1, 0.1f);
                                LeanTween.alpha(rightBtn, 1f, 0.1f).setOnComplete(() =>
                                {
                                    Invoke("Hit", 0.6f);
                                }); ;
                            });
                        }); ;
                    });
                }
                break;
            case 5:
                {
                    LeanTween.moveLocalX(gameObject, -0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                    {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 3);
                        LeanTween.moveLocalX(gameObject, 0, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                        {
                            LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f).setOnComplete(() =>
                            {
                                LeanTween.alpha(frontBtn, 1f, 0.1f);
                                LeanTween.alpha(leftBtn, 1f, 0.1f).setOnComplete(() =>
                                {
                                    Invoke("Hit", 0.6f);
                                });
                            });
                        });
                    });
                }
                break;
            case 6:
                {
                    LeanTween.moveLocalX(gameObject, -0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                    {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 2);
                        LeanTween.moveLocalX(gameObject, 0.5f, 0.4f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                        {
                            LeanTween.moveLocalX(gameObject, 0, 0.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                            {
                                LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f).setOnComplete(() =>
                                {
                                    LeanTween.alpha(rightBtn, 1f, 0.1f);
                                    LeanTween.alpha(leftBtn, 1f, 0.1f).setOnComplete(() =>
                                    {
                                        Invoke("Hit", 0.1f);
                                    });
                                });
                            });
                        });
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Resolves a strike. The elemental lunges, moving y to -2 and doubling in size over 0.1 s, and
    /// when the lunge ends the hero is damaged unless the pressed button dodges. With no press
    /// (usedBtn 0) the hero is always hit. Patterns 1–3 hit when usedBtn equals switcher. Patterns
    /// 4–6 hit unless usedBtn is 1, 3 or 2 respectively, so for pattern 4 only button 1 avoids
    /// damage. A dodge plays a sound instead.
    /// </summary>
    private void Hit()
    {
        LeanTween.moveLocalY(gameObject, -2, 0.1f);
        LeanTween.scale(gameObject, new Vector3(2f, 2f, 1), 0.1f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
        {
            if (!isDead)
            {
                if (usedBtn != 0)
                {
                    if (switcher == 1 && usedBtn == 1)
                    {
                        heroController.ElementalHit(elementalDamage);

                    }
                    else if (switcher == 2 && usedBtn == 2)
                    {
                        heroController.ElementalHit(elementalDamage);

                    }
                    else if (switcher == 3 && usedBtn == 3)
                    {
                        heroController.ElementalHit(elementalDamage);
                    }
                    else if (switcher == 4 && usedBtn != 1)
                    {
                        heroController.ElementalHit(elementalDamage);

                    }
                    else if (switcher == 5 && usedBtn != 3)
                    {
                        heroController.ElementalHit(elementalDamage);

                    }
                    else if (switcher == 6 && usedBtn != 2)
                    {
                        heroController.ElementalHit(elementalDamage);

                    }
                    else AudioSource.PlayClipAtPoint(gameManager.sndShowStake, Camera.main.transform.position);
                }
                else
                    heroController.ElementalHit(elementalDamage);
                // Jolts the room controller's object up 0.1 and back on every landed strike,
                // dodged or not.
                LeanTween.moveLocalY(controller.gameObject, controller.transform.localPosition.y + 0.1f, 0.05f).setOnComplete(() =>
                {
                    LeanTween.moveLocalY(controller.gameObject, controller.transform.localPosition.y - 0.1f, 0.05f);
                });
                isHit = false;
            }
            // Runs even after death: the elemental returns to (0, -0.75) at normal size, then the
            // lit buttons fade out.
            LeanTween.moveLocal(gameObject, new Vector2(0, -0.75f), 0.3f).setEase(LeanTweenType.easeInExpo);
            LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
            {
                LeanTween.alpha(leftBtn, 0, 0.1f);
                LeanTween.alpha(frontBtn, 0, 0.1f);
                LeanTween.alpha(rightBtn, 0, 0.1f);
            });
        });

        
 
      
    }


    /// <summary>
    /// Damage from the hero, ignored once health is 0 or less. From 22 in steps of 2, health
    /// reaches exactly 0 after 11 hits.
    /// </summary>
    public void Hit(int damage)
    {
        if(health > 0)
        {
            health -= damage;
            AudioSource.PlayClipAtPoint(gameManager.sndHit, Camera.main.transform.position);
            lifeLine.scale = new Vector3(1f, health, 1f);
        }
    }

    private void Update()
    {
        // Nothing happens until the hero's button has been clicked once. The room is compared with
        // the fixed id 50.
        if (heroController.isUsed)
        {
            if (gameManager.GetActiveRoomId() == 50 && timer <= 0 && health > 0)
            {
                timer = Random.Range(2.5f, 3.6f);
                ElementalStrike();
            }
            else if(gameManager.GetActiveRoomId() == 50 &&health <= 0 && !isDead)
            {
                isDead = true;
                leftBtn.GetComponent<Collider>().enabled = false;
                frontBtn.GetComponent<Collider>().enabled = false;
                rightBtn.GetComponent<Collider>().enabled = false;

                // The foreach variable is new in each iteration, so each completion callback
                // deactivates its own part.
                foreach (GameObject part in elementalParts)
                {
                    LeanTween.alpha(part, 0f, 0.5f).setOnComplete(() =>
                    {
                        part.SetActive(false);
                    });
                }
                LeanTween.moveLocalX(heroController.gameObject, -4f, 1f);
                // The door opens only after this 1 s slide finishes.
                LeanTween.moveLocalX(heroController.life, 4f, 1f).setOnComplete(() =>
                {
                    OpenThisDoor();
                });
                
                
            }
            // The timer keeps counting down whenever isUsed is set, even while another room is
            // active. On return it may already be at or below 0 and strike on the first frame.
            timer -= Time.deltaTime;
        }
        

    }

    private void OpenThisDoor()
    {
        controller.OpenDoor();
        // Only raises the saved progress, never lowers it.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 51)
            PlayerPrefs.SetInt("LastOpenedRoomID", 51);
        PlayerPrefs.SetInt("Room051State", 1);
        PlayerPrefs.Save();
        // Turning the component off stops Update.
        enabled = false;
    }
}
