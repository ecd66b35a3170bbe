/*
 * Opens and closes a two-tab popup by firing Show and Hide triggers on its own Animator and on a
 * background Animator; opening leaves only the help tab active, and closing leaves both tabs
 * inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class StoreController : MonoBehaviour
{
    public TipsWindowTabController helpTab;
    public TipsWindowTabController skipTab;
    public Animator popupBackground;
    public static StoreController Instance { get; private set; }

    private void Awake()
    {
        // Only the first instance to wake becomes Instance; any later one runs on but is not
        // reachable through it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowStore()
    {
        // Clearing both tabs first means a skip tab left active is switched off before the help
        // tab opens.
        HideAllTabs();
        popupBackground.SetTrigger("Show");
        GetComponent<Animator>().SetTrigger("Show");
        helpTab.gameObject.SetActive(true);
    }

    public void HideStore()
    {
        popupBackground.SetTrigger("Hide");
        GetComponent<Animator>().SetTrigger("Hide");
        HideAllTabs();
    }


    private void HideAllTabs()
    {
        helpTab.gameObject.SetActive(false);
        skipTab.gameObject.SetActive(false);
    }

}
