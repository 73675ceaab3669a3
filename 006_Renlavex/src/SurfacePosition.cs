/*
 * A surface position for items, with ground-level spots around it. Occupying it adds an arrow to
 * the item for each ground spot, and GetGroundPosition returns the spot nearest to a given
 * transform, or null when there are none.
 */
using Renlavex.Entities;
using System.Linq;
using UnityEngine;

public class SurfacePosition : OccupiedPosition<Item>
{
    public Transform[] groundLevelPositions;

    public override void Occupy(IPlaceable<Item> item)
    {
        base.Occupy(item);
        foreach(var position in groundLevelPositions)
        {
            ((Item)item).AddArrow(position);
        }
    }

    internal Transform GetGroundPosition(Transform relative)
    {
        return groundLevelPositions.OrderBy(z => Vector3.Distance(z.position,relative.position)).FirstOrDefault();
    }
}
