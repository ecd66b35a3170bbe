using UnityEngine;

/// <summary>
/// Lets an animation event schedule the elemental's Hit after timeToHit seconds.
/// </summary>
public class Door088Wrapper : MonoBehaviour
{
    public Door088Elemental elem;

    public void ElemHit(float timeToHit)
    {
        elem.Invoke("Hit", timeToHit);
    }

}
