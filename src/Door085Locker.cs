/*
 * Holds two lock values that Door085Cylinder compares with its controller's cylinder state.
 */
using UnityEngine;

public class Door085Locker : MonoBehaviour
{
    public int lockState;
    public int bottomPartLockState;
}
