using UnityEngine;

/// <summary>
/// Delays a by-name call on this component by the given seconds.
/// </summary>
public class Door088Wrapper : MonoBehaviour
{
    public Door088Elemental elem;

    public void ElemHit(float timeToHit)
    {
        Invoke("Hit", timeToHit);
    }

}
