/*
 * Furniture with an entry marker and an exit marker.
 */
using UnityEngine;

namespace Renlavex.Entities
{
    public class Portal : Furniture
    {
        [SerializeField]
        Transform outPosition = null;

        [SerializeField]
        Transform inPosition = null;

        public Transform Out
        {
            get
            {
                // An inactive exit marker means the portal has no exit.
                return outPosition.gameObject.activeInHierarchy ? outPosition : null;
            }
        }

        public Transform In
        {
            get
            {
                // A missing or inactive entry marker falls back to the default position.
                return (inPosition == null || !inPosition.gameObject.activeInHierarchy)
                    ? DefaultPosition
                    : inPosition;
            }
        }
    }
}
