/*
 * Counts tutorial stages from 1; IncreaseState raises the count and returns the new value, for
 * example 1 to 2.
 */
using UnityEngine;

public class Door026Tutorial : MonoBehaviour
{
    private int tutorialState = 1;

    public int IncreaseState()
    {
        tutorialState++;
        return tutorialState;
    }

    public int GetState()
    {
        return tutorialState;
    }
}
