/*
 * Holds a slot's current part; Door087Button swaps these references when rotating.
 */
using UnityEngine;

public class Door087Cell : MonoBehaviour
{
    public GameObject part;
}
