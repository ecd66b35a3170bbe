/*
 * A cell remembers the item it held at Start, reports whether its current item's tag equals
 * itemTag, and can put the starting item back at that item's startPos.
 */
using UnityEngine;

public class Door060Cell : MonoBehaviour
{
    public Door060Item item;
    private Door060Item startItem;
    public string itemTag;

    void Start ()
    {
        startItem = item;
    }

    public bool CheckCell()
    {
        if(itemTag == item.tag)
        {
            return true;
        }

        return false;
    }

    public void ResetItemFromCell()
    {
        item = startItem;
        item.transform.localPosition = item.startPos;

    }
}
