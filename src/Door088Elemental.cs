/*
 * Runs the elemental enemy in room 88: Update launches a random strike every 1.5 to 3.1 s while
 * the enemy lives, and on death fades it out, moves the hero and UI away and opens the door. A
 * strike plays a tween chain, sets isHit, shows one or two button highlights and schedules Hit(),
 * which decides from switcher and the usedBtn set by Door088Button whether Door088HitBtn takes
 * damage, then resets the pose and clears isHit. Hit(int) is the player's attack, called by
 * Door088HitBtn.
 */
using UnityEngine;

public class Door088Elemental : MonoBehaviour
{
    public tk2dSprite lifeLine;
    /// <summary>
    /// Also the life bar's y scale; at 2 damage per hit, 22 falls to exactly 0 after 11 player
    /// hits.
    /// </summary>
    [HideInInspector]
    public int health = 22;
    int switcher;
    public GameObject leftBtn;
    public GameObject frontBtn;
    public GameObject rightBtn;
    public GameObject buttons;
    public RoomController controller;
    GameManager gameManager;
    /// <summary>
    /// Seconds until the next strike may start; counts down every frame, so the first strike comes
    /// after 3 s.
    /// </summary>
    float timer = 3f;
    public Door088HitBtn heroController;
    /// <summary>
    /// Damage to the hero per landed strike; the hero's 22 health lasts 11 landed strikes.
    /// </summary>
    int elementalDamage = 2;
    /// <summary>
    /// btnId of the button pressed during the current strike; 0 means none, which always counts as
    /// a landed strike.
    /// </summary>
    [HideInInspector]
    public int usedBtn;
    public GameObject[] elementalParts;
    bool isDead;
    /// <summary>
    /// True from the first tween of a strike until Hit() resolves it; blocks new strikes and the
    /// hit button's tutorial state.
    /// </summary>
    [HideInInspector]
    public bool isHit;
    public Animator mobAnimation;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").
            GetComponent<GameManager>();
    }

    void ElementalStrike()
    {
        // Range's int overload excludes the upper bound, so switcher is 1 to 6.
        switcher = Random.Range(1, 7);
        // Clears the previous answer so Hit() sees only buttons pressed during this strike.
        usedBtn = 0;

        switch (switcher)
        {
            // Strikes 1 and 3 lunge to x -0.5 or 0.5, show the left or right button, shrink, then
            // land 1 s later.
            case 1:
                LeanTween.moveLocalX(gameObject, -0.5f, 0.1f).
                    setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 2);
                        LeanTween.alpha(leftBtn, 1f, 0.1f).setOnComplete(() =>
                        {
                            LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f).
                            setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                                Invoke("Hit", 1f);
                            });
                        });
                    });
                break;
            // Strike 2 only shrinks, shows the front button and lands after 0.8 s.
            case 2:
                LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f).setOnComplete(() =>
                {
                    isHit = true;
                    controller.tutorialAnimator.SetInteger("State", 3);
                    LeanTween.alpha(frontBtn, 1f, 0.1f).setOnComplete(() =>
                    {
                        Invoke("Hit", 0.8f);
                    });
                });
                break;
            case 3:
                LeanTween.moveLocalX(gameObject, 0.5f, 0.1f).
                    setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 2);
                        LeanTween.alpha(rightBtn, 1f, 0.1f).setOnComplete(() =>
                        {
                            LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f).
                            setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                                Invoke("Hit", 1f);
                            });
                        });
                    });
                break;

            // Strikes 4 and 5 sway right or left and back, then show two buttons (front plus
            // right, or front plus left) and land after 0.6 s.
            case 4:
                LeanTween.moveLocalX(gameObject, 0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).
                    setOnComplete(() => {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 1);
                        LeanTween.moveLocalX(gameObject, 0f, 0.2f).
                            setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                                LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f).
                                setOnComplete(() => {
                                    LeanTween.alpha(frontBtn, 1f, 0.1f);
                                    LeanTween.alpha(rightBtn, 1f, 0.1f).setOnComplete(() =>
                                    {
                                        Invoke("Hit", 0.6f);
                                    });

                                });
                            });
                    });
                break;
            case 5:
                LeanTween.moveLocalX(gameObject, -0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).
                    setOnComplete(() => {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 3);
                        LeanTween.moveLocalX(gameObject, 0f, 0.2f).
                            setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                                LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f).
                                setOnComplete(() => {
                                    LeanTween.alpha(frontBtn, 1f, 0.1f);
                                    LeanTween.alpha(leftBtn, 1f, 0.1f).setOnComplete(() =>
                                    {
                                        Invoke("Hit", 0.6f);
                                    });
                                });
                            });
                    });
                break;
            // Strike 6 sways left, right and back, shows the left and right buttons and lands
            // after only 0.1 s.
            case 6:
                LeanTween.moveLocalX(gameObject, -0.5f, 0.2f).setEase(LeanTweenType.easeInExpo).
                    setOnComplete(() => {
                        isHit = true;
                        controller.tutorialAnimator.SetInteger("State", 2);
                        LeanTween.moveLocalX(gameObject, 0.5f, 0.4f).
                            setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                                LeanTween.moveLocalX(gameObject, 0f, 0.2f).
                                    setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                                        LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f).
                                        setOnComplete(() => {
                                            LeanTween.alpha(rightBtn, 1f, 0.1f);
                                            LeanTween.alpha(leftBtn, 1f, 0.1f).setOnComplete(() =>
                                            {
                                                Invoke("Hit", 0.1f);
                                            });
                                        });
                                    });
                            });
                    });
                break;
            default:
                break;
        }
    }

    void Hit()
    {
        // Drops to y -2 and doubles its scale in 0.1 s before resolving damage.
        LeanTween.moveLocalY(gameObject, -2f, 0.1f);

        LeanTween.scale(gameObject, new Vector3(2f, 2f, 1f), 0.1f).setEase(LeanTweenType.easeInExpo).
            setOnComplete(() => {
                // After death no damage is resolved and isHit stays set, but the pose still
                // resets.
                if (!isDead)
                {
                    // Strikes 1 to 3 land only when usedBtn equals switcher; strikes 4, 5 and 6
                    // land unless usedBtn is 1, 3 or 2 respectively, e.g. switcher 5 with usedBtn
                    // 3 is avoided and with usedBtn 1 lands; an avoided strike plays sndShowStake.
                    if (usedBtn != 0)
                    {
                        if(switcher == 1 && usedBtn == 1)
                        {
                            heroController.ElementalHit(elementalDamage);
                        }
                        else if(switcher == 2 && usedBtn == 2)
                        {
                            heroController.ElementalHit(elementalDamage);
                        }
                        else if(switcher == 3 && usedBtn == 3)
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
                        else
                        {
                            AudioSource.PlayClipAtPoint(gameManager.sndShowStake,
                                                Camera.main.transform.position);
                        }

                    }
                    else
                    {
                        heroController.ElementalHit(elementalDamage);
                    }

                    // Shakes the room controller 0.1 up and back down for each resolved strike,
                    // landed or avoided.
                    LeanTween.moveLocalY(controller.gameObject,
                               controller.transform.localPosition.y + 0.1f, 0.05f).setOnComplete(()=> {
                                   LeanTween.moveLocalY(controller.gameObject,
                               controller.transform.localPosition.y - 0.1f, 0.05f);
                               });
                    // Clearing isHit here is what lets Update start the next strike.
                    isHit = false;
                }

                // Returns to local (0, -0.75) at normal scale, then hides all three button
                // highlights.
                LeanTween.moveLocal(gameObject, new Vector2(0, -0.75f), 0.3f).
                setEase(LeanTweenType.easeInExpo);

                LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.3f).
                setEase(LeanTweenType.easeInExpo).setOnComplete(() => {

                    LeanTween.alpha(leftBtn, 0f, 0.1f);
                    LeanTween.alpha(frontBtn, 0f, 0.1f);
                    LeanTween.alpha(rightBtn, 0f, 0.1f);
                });
            });

        
    }

    public void Hit(int damage)
    {
        // Damage only applies while health is positive; with 22 and 2 per hit it reaches exactly
        // 0.
        if (health > 0)
        {
            health -= damage;
            AudioSource.PlayClipAtPoint(gameManager.sndHit,
                        Camera.main.transform.position);
            // The bar's y scale equals health, e.g. 20 after the first hit.
            lifeLine.scale = new Vector3(1f, health, 1f);
        }
    }


    void Update()
    {
        // Strikes only in room 88, every 1.5 to 3.1 s, while alive, and not before the last strike
        // has landed.
        if (gameManager.GetActiveRoomId() == 88 && timer <= 0f && health > 0 && !isHit)
        {
            // Reset before the strike starts; isHit is only set after the strike's first tween
            // (0.1 to 0.3 s), so this wait of at least 1.5 s stops a second strike in that gap.
            timer = Random.Range(1.5f, 3.1f);
            ElementalStrike();
        }else if(gameManager.GetActiveRoomId() == 88 && health <= 0 && !isDead)
        {
            // Runs once, guarded by isDead: stops the tutorial hint, disables the three button
            // colliders and fades each elemental part before deactivating it.
            controller.tutorialAnimator.SetInteger("State", 0);
            isDead = true;
            leftBtn.GetComponent<Collider>().enabled = false;
            frontBtn.GetComponent<Collider>().enabled = false;
            rightBtn.GetComponent<Collider>().enabled = false;
            foreach(GameObject part in elementalParts)
            {
                LeanTween.alpha(part, 0f, 0.5f).setOnComplete(()=> {
                    part.SetActive(false);
                });
            }

            // Hero, button panel and hero life bar slide off over 1 s; the door opens when the
            // life bar's tween completes.
            LeanTween.moveLocalX(heroController.gameObject, -4f, 1f);
            LeanTween.moveLocalY(buttons, -5f, 1f); 
            LeanTween.moveLocalX(heroController.life, 4f, 1f).setOnComplete(() => {

                OpenThisDoor();

            }); 
        }
        // Counts down every frame, even during a strike, so the next strike may start as soon as
        // isHit clears if the timer has already run out.
        timer -= Time.deltaTime;
    }

    /// <summary>
    /// Raises LastOpenedRoomID (1 if unset) to 89 without lowering it, sets Room089State to 1,
    /// saves, and disables this component so Update stops.
    /// </summary>
    void OpenThisDoor()
    {
        controller.OpenDoor();
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 89)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 89);
        }
        PlayerPrefs.SetInt("Room089State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
