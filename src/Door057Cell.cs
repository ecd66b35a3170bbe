using UnityEngine;

/// <summary>
/// One shelf cell of the craft room. item is the element lying in it, or null while it is free;
/// set in the scene at first, then kept by Door057Cells and Door057Item.
/// </summary>
public class Door057Cell : MonoBehaviour
{
    public Door057Item item;
}
