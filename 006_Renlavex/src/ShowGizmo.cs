/*
 * Draws a small sphere in the Scene view at this object's position.
 */
using UnityEngine;

public class ShowGizmo : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, 0.05f);
    }
}
