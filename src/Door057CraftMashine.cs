/*
 * Runs a two-slot crafting puzzle. Items released near the machine come in through AddedItem,
 * which fills the left slot and then the right, and Craft starts MakeCraft once both slots hold
 * something. MakeCraft compares the two slot objects' names against eight fixed pairs, in either
 * order, and each pair can be used once. A match slides both ingredients aside, plays sparks,
 * fades in the result item and then sends the ingredients and the result to free inventory cells.
 * A failed pair buzzes and sends both ingredients back; cellItems must have at least two entries,
 * and Start must cache the GameManager before Craft runs.
 */
using UnityEngine;

public class Door057CraftMashine : MonoBehaviour
{
    /// <summary>
    /// The two craft slots: index 0 is the left slot at leftCellPos, index 1 the right slot at
    /// rightCellPos, and a null entry means that slot is empty.
    /// </summary>
    public Door057Item[] cellItems;
    public Door057Cells cellsController;

    public Vector3 leftCellPos;
    public Vector3 rightCellPos;

    //Items
    public Door057Item clay;
    /// <summary>
    /// Like clay above, this and each item field below is the result of one recipe in MakeCraft; it
    /// is faded in with LeanTween.alpha and then sent to a free cell when that recipe completes.
    /// </summary>
    public Door057Item enargy;
    public Door057Item golem;
    public Door057Item human;
    public Door057Item key;
    public Door057Item metall;
    public Door057Item life;
    public Door057Item axe;

    /// <summary>
    /// One flag per recipe, set when that recipe first matches; once set, MakeCraft skips the
    /// recipe, and since no two recipes share a pair, the same pair later falls through to the
    /// failure branch.
    /// </summary>
    private bool clayUse;
    private bool enargyUse;
    private bool golemUse;
    private bool humanUse;
    private bool keyUse;
    private bool metallUse;
    private bool lifeUse;
    private bool axeUse;

    //GameManager
    private GameManager gameManager;
    public ParticleSystem craftSparks;

    /// <summary>
    /// In this class only the key recipe clears it; while it is false, AddedItem sends every
    /// dropped item back instead of placing it in a slot.
    /// </summary>
    public bool isActive = true;
    // A recipe's animation is running; set by Craft, cleared when ReturnItems sends the slot items back.
    private bool isCrafting;

    // Use this for initialization
    void Start()
    {
        // Cached for the sound clips that Craft, MakeCraft and the tween callbacks play.
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); ;
    }

    /// <summary>
    /// Called when an item is released near the machine. A new item takes the first empty slot and
    /// snaps to that slot's position; with both slots full it is sent back to a free cell. Dropping
    /// an item that already sits in a slot sends it back and empties that slot, so a second drop
    /// undoes the first. Example: slots [Fire, null], then Wind is dropped, giving [Fire, Wind]
    /// with Wind at rightCellPos.
    /// </summary>
    public void AddedItem(Door057Item item)
    {
        if(isActive)
        {
            if (item != cellItems[0] && item != cellItems[1])
            {
                if (cellItems[0] == null)
                {
                    cellItems[0] = item;
                    item.transform.localPosition = leftCellPos;
                }
                else if(cellItems[1] == null)
                {
                    cellItems[1] = item;
                    item.transform.localPosition = rightCellPos;
                }
                else
                {
                    // Both slots are taken, so the third item is not stored in either slot.
                    item.ReturnItemToStartPos(0.5f);
                }
            }
            else
            {
                item.ReturnItemToStartPos(0.5f);
                // Clearing the slot keeps it from still pointing at an item that is on its way to
                // an inventory cell.
                RemoveItemFromCraftCell(item);
            }
        }
        else
        {
            item.ReturnItemToStartPos(0.5f);
        }       
    }

    /// <summary>
    /// Checks only that both slots are filled and no craft is running. Whether the pair forms a
    /// recipe is decided in MakeCraft.
    /// </summary>
    public void Craft()
    {
        // isCrafting blocks a second press while the tween chain runs; without it, MakeCraft would
        // run again on the same slots in the middle of the animation.
        if(!isCrafting && cellItems[0] != null && cellItems[1] != null)
        {
            isCrafting = true;
            AudioSource.PlayClipAtPoint(gameManager.sndTap, Camera.main.transform.position);
            MakeCraft();
        }
        else
        {
            // Either a craft is still animating or a slot is empty: buzz and leave the slots as
            // they are.
            AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
        }
    }

    /// <summary>
    /// Sends back the slot items; a slot emptied while the craft ran is skipped.
    /// </summary>
    public void ReturnItems()
    {
        for (int i = 0; i < 2; i++)
        {
            if (cellItems[i] != null)
                cellItems[i].ReturnItemToStartPos(0.3f);
        }
        // Releasing the lock here lets Craft accept the next pair. The failure branch of MakeCraft
        // reaches this line at once; a recipe reaches it only after its result has faded in.
        isCrafting = false;
    }

    /// <summary>
    /// Compares by reference and empties whichever slot holds item; an item found in neither slot
    /// leaves both unchanged.
    /// </summary>
    public void RemoveItemFromCraftCell(Door057Item item)
    {
        for (int i = 0; i < 2; i++)
        {
            if (item == cellItems[i])
            {
                cellItems[i] = null;
            }
        }
    }

    /// <summary>
    /// Tries the recipes in a fixed order and stops at the first unused one whose name pair
    /// matches. Names are compared exactly and case-sensitively, and both slot orders count.
    /// Ingredients are not used up: on success and on failure alike they go back to free cells.
    /// Example: slots named Wind and Fire, with enargyUse false, match recipe 1, enargyUse becomes
    /// true and enargy fades in. This method assumes both slots are non-null, which Craft checks
    /// first.
    /// </summary>
    public void MakeCraft()
    {
        //1
        if(!enargyUse)
        {
            // Recipe 1, Fire with Wind, yields enargy. The test reads GameObject names, so only
            // the scene objects' names decide a match.
            if(cellItems[0].name.Equals("Fire")  && cellItems[1].name.Equals("Wind") ||
               cellItems[0].name.Equals("Wind")  && cellItems[1].name.Equals("Fire"))
            {
                // The flag is set before the tweens start, so a repeat call during the animation
                // cannot match this recipe again.
                enargyUse = true;

                // Both ingredients slide to local x 0.93. Only the second tween's completion
                // drives the remaining steps, and the two tweens share the 0.5 s duration, so they
                // finish together.
                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                     
                        craftSparks.Play();

                        // The result's alpha tween starts after the slide. When it completes, the
                        // ingredients are returned first, while the slots still hold them; then
                        // the result goes to a free cell and the slots are emptied.
                        LeanTween.alpha(enargy.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    enargy.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                
                

                // Returning here stops later recipes from being tested on the same pair in the
                // same call.
                return;
            }
        }

        //2
        if (!clayUse)
        {
            // Recipe 2: Water with Ground yields clay, using the same steps as recipe 1.
            if (cellItems[0].name.Equals("Water") && cellItems[1].name.Equals("Ground") ||
               cellItems[0].name.Equals("Ground") && cellItems[1].name.Equals("Water"))
            {
                clayUse = true;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                      
                        craftSparks.Play();

                        LeanTween.alpha(clay.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    clay.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                return;
            }
        }

        //3
        if (!lifeUse)
        {
            // Recipe 3: Water with Enargy yields life.
            if (cellItems[0].name.Equals("Water") && cellItems[1].name.Equals("Enargy") ||
               cellItems[0].name.Equals("Enargy") && cellItems[1].name.Equals("Water"))
            {
                lifeUse = true;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                       
                        craftSparks.Play();

                        LeanTween.alpha(life.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    life.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                return;
            }
        }

        //4
        if (!golemUse)
        {
            // Recipe 4: Clay with Enargy yields golem.
            if (cellItems[0].name.Equals("Clay") && cellItems[1].name.Equals("Enargy") ||
               cellItems[0].name.Equals("Enargy") && cellItems[1].name.Equals("Clay"))
            {
                golemUse = true;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                      
                        craftSparks.Play();

                        LeanTween.alpha(golem.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    golem.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                return;
            }
        }

        //5
        if (!humanUse)
        {
            // Recipe 5: Life with Golem yields human.
            if (cellItems[0].name.Equals("Life") && cellItems[1].name.Equals("Golem") ||
               cellItems[0].name.Equals("Golem") && cellItems[1].name.Equals("Life"))
            {
                humanUse = true;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                      
                        craftSparks.Play();

                        LeanTween.alpha(human.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    human.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                return;
            }
        }

        //6
        if (!metallUse)
        {
            // Recipe 6: Fire with Ground yields metall.
            if (cellItems[0].name.Equals("Fire") && cellItems[1].name.Equals("Ground") ||
               cellItems[0].name.Equals("Ground") && cellItems[1].name.Equals("Fire"))
            {
                metallUse = true;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                       
                        craftSparks.Play();

                        LeanTween.alpha(metall.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    metall.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                return;
            }
        }

        //7
        if (!axeUse)
        {
            // Recipe 7: Human with Metall yields axe.
            if (cellItems[0].name.Equals("Human") && cellItems[1].name.Equals("Metall") ||
               cellItems[0].name.Equals("Metall") && cellItems[1].name.Equals("Human"))
            {
                axeUse = true;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                        
                        craftSparks.Play();

                        LeanTween.alpha(axe.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    axe.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });
                return;
            }
        }

        //8
        if (!keyUse)
        {
            // Recipe 8: Axe with Metall yields key.
            if (cellItems[0].name.Equals("Axe") && cellItems[1].name.Equals("Metall") ||
               cellItems[0].name.Equals("Metall") && cellItems[1].name.Equals("Axe"))
            {
                keyUse = true;

                // The key recipe also switches the machine off. From then on AddedItem sends every
                // dropped item back, and Craft finds the slots empty and only buzzes.
                isActive = false;

                LeanTween.moveLocalX(cellItems[0].gameObject, 0.93f, 0.5f);
                LeanTween.moveLocalX(cellItems[1].gameObject, 0.93f, 0.5f).
                    setOnComplete(() => {

                        AudioSource.PlayClipAtPoint(gameManager.sndSpell, Camera.main.transform.position);                      
                        craftSparks.Play();

                        LeanTween.alpha(key.gameObject, 1f, 0.5f).
                                                setOnComplete(() => {
                                                    ReturnItems();
                                                    key.ReturnItemToStartPos(0.3f);
                                                    cellItems[0] = null;
                                                    cellItems[1] = null;
                                                });
                    });               
                return;
            }           
        }

        //Error Craft
        AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
        // No unused recipe matched. ReturnItems sends both ingredients back and clears isCrafting
        // immediately, and then the slots are emptied.
        ReturnItems();

        cellItems[0] = null;
        cellItems[1] = null;
    }
}
