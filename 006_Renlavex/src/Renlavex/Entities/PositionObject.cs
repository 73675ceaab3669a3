/*
 * Moves one object to a destination, and Handle picks the action. With no destination the target
 * is banished. An item goes into a character's hand or onto a surface slot. Anything else is
 * teleported into a Place, either at its Spawn or at a given position inside a place. Handle
 * returns false only when the chosen surface slot refuses the item.
 */
using Renlavex.Extensions;
using UnityEngine;
using System.Collections.Generic;

namespace Renlavex.Entities
{
    public class PositionObject
    {
        GameObject target;
        GameObject position;
        int positionIndex;
        bool rightHand;
        GameObject random;


        public PositionObject(GameObject c, GameObject t, string hand = "right", int i = -1)
        {
            target = c;
            position = t;
            positionIndex = i;
            // Any hand value other than left selects the right hand.
            rightHand = (hand == "left") ? false : true;
        }

        public bool Handle()
        {
            var success = true;
            if (!position)
            {
                target.Banish();
            }
            else
            {
                if (target.Item())
                {
                    if (position.Character())
                    {
                        Hold(position);
                    }
                    else
                    {
                        success = PutOnSurface(position);
                    }
                }
                else if (position.Place())
                {
                    Teleport(position);
                }
                else
                {
                    // Teleports
                    Place pl = position.CurrentPlace();
                    // A destination that is not inside any place banishes the target.
                    if (pl)
                        Teleport(position.CurrentPlace().gameObject, position);
                    else
                        target.Banish();
                }
            }

            return success;
        }

        static Dictionary<Transform, Dictionary<int, GameObject>> usedPositions = new Dictionary<Transform, Dictionary<int, GameObject>>();

        bool PutOnSurface(GameObject position)
        {
            Transform parent = null;
            Surface surface = null;
            SurfacePosition checkedPosition = null;

            Item item = target.Item();

            // SurfacePosition indexing
            if (surface = position.GetComponent<Surface>())
            {
                // When the surface itself was named, its default slot is used. In the next branch,
                // a child transform of a surface picks the slot for that transform.
                checkedPosition = surface.GetPosition(surface.DefaultPosition);
            }
            else if (surface = position.GetComponentInParent<Surface>())
            {
                checkedPosition = surface.GetPosition(position.transform);
            }

            // Finding no slot still counts as success, after the item is banished.
            if (!checkedPosition)
            {
                target.Banish();
                return true;
            }
            else
            {
                // A slot that cannot take the item leaves the item untouched and makes Handle
                // return false.
                if (checkedPosition.CanOccupy(item))
                {
                    parent = checkedPosition.transform;
                }
                else return false;
            }

            // The item is parented first, so the local pose reset places it at the slot's origin
            // before Occupy and the surface offset are applied.
            item.transform.SetParent(checkedPosition.transform);
            item.transform.localRotation = new Quaternion();
            item.transform.localPosition = new Vector3();

            checkedPosition.Occupy(item);

            item.AdjustSurfaceOffset();
            return true;
        }

        void Teleport(GameObject location, GameObject position = null)
        {
            // Translate position
            Transform t = Translate(location, ref position);

            Vector3 offset;

            // With a BoxCollider, the target lands at a random point within the box's horizontal
            // footprint.
            if (t.GetComponent<BoxCollider>())
            {
                BoxCollider bc = t.GetComponent<BoxCollider>();
                Vector3 center = bc.center;
                Vector3 size = bc.size;
                Vector3 randomVec = Random.insideUnitSphere;
                randomVec.y = 0f;

                // Example: a size of (4, 2, 6) puts x within 2 and z within 3 of the position plus
                // center, inside the inscribed ellipse. y is then set to the marker's height.
                offset = t.position + center + Vector3.Scale(randomVec, size / 2);
                offset.y = t.position.y;

            }
            else offset = t.position;

            Character c = target.Character();
            if (c)
            {
                // Characters stand up and keep the new point as their return position, so their
                // controls bring them back there.
                c.StandUp();
                c.controls.returnToPosition = true;
                c.controls.returnPosition = offset;
            }

            target.transform.position = offset;
            target.transform.rotation = t.rotation;
            // Parented after the world pose is set; SetParent keeps the world position by default.
            target.transform.SetParent(location.transform);
        }

        Transform Translate(GameObject location, ref GameObject position)
        {
            Transform t;
            if (position)
            {
                // A plain object without a Position component is reached at its entity's default position
                t = position.transform;
                if (!position.GetComponent<Position>() && position.Entity())
                {
                    t = position.Entity().DefaultPosition;
                }
            }
            else
            {
                // With no explicit position the place's Spawn is used, or the place itself if it
                // has none.
                t = location.GetComponent<Place>().Spawn;
                if (!t) t = location.transform;
            }

            return t;
        }

        /// <summary>
        /// Uses the right or left hand as chosen in the constructor.
        /// </summary>
        void Hold(GameObject character)
        {
            if (rightHand)
                character.Character().HoldRight(target);
            else
                character.Character().HoldLeft(target);
        }
    }
}
