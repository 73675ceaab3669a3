/*
 * Counts a point as contained when it lies under one unit from the collider's closest point.
 */
using UnityEngine;

namespace Renlavex.Extensions
{
  public static class ColliderExtension
  {
    public static bool Contains(this Collider collider, Vector3 position)
    {
      return Vector3.Distance(position, collider.ClosestPoint(position)) < 1;
    }
  }
}
