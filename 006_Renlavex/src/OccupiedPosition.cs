/*
 * Tracks which placeable object occupies a position. Occupy records the object, and NotOccupied
 * checks whether that object still reports this position as its own, clearing the record when it
 * does not. Occupancy is therefore confirmed on every check rather than released explicitly.
 * CanOccupy allows a placeable when the position is free or when that placeable already holds it.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

public abstract class OccupiedPosition<T> : MonoBehaviour where T : Entity
{
    [SerializeField]
    private Entity entity;
    private IPlaceable<T> target;

    protected bool OccupiedBy(IPlaceable<T> t) => this.Equals(t.GetOccupiedPosition());


    protected bool NotOccupied
    {

        get
        {
            // Reading this property has a side effect: it may clear both target and entity.
            if (target == null||!OccupiedBy(target))
            {
                target = null;
                entity = null;
                return true;
            }
            else
                return false;
        }
    }
    public bool CanOccupy(IPlaceable<T> t)
    {
        if (NotOccupied || OccupiedBy(t))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public virtual void Occupy(IPlaceable<T> t)
    {
        target = t;
        entity = t as Entity;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawCube(transform.position.AdjustY(0.025f),new Vector3(0.05f,0.05f,0.05f));
    }
}
