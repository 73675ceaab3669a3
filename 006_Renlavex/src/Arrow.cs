/*
 * Marks an arrow object and lets it convert implicitly to its Transform; a null reference converts
 * to null.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public static implicit operator Transform(Arrow arrow)
    {
        return arrow?.transform;
    }
}
