/*
 * Represents one line between two points, which HasPoints lights when it is asked about both of
 * those ends.
 */
using UnityEngine;

public class Door026Ray : MonoBehaviour
{
    public Door026Point pointLeft;
    public Door026Point pointRight;
    public bool isUsed;

    /// <summary>
    /// The order of the two points does not matter: both (A, B) and (B, A) light a ray that joins A
    /// and B.
    /// </summary>
    public bool HasPoints(Door026Point p1, Door026Point p2)
    {
        if (p1.Equals(pointLeft) || p1.Equals(pointRight))
        {
            if (p2.Equals(pointLeft) || p2.Equals(pointRight))
            {
                LeanTween.alpha(gameObject, 1, 0.2f);
                isUsed = true;
                return true;
            }
        }
        return false;
    }
}
