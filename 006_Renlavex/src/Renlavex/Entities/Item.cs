/*
 * An item that can sit on a surface slot or be held. It repositions its Mesh child from marker
 * transforms for each case and keeps direction arrows as child objects.
 */
using Renlavex.Extensions;
using UnityEngine;
using System;
using System.Linq;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    public class Item : Entity, IPlaceable<Item>
    {
        [SerializeField]
        Transform mesh = null;

        [SerializeField]
        Transform handPosition = null;

        [SerializeField]
        Transform surfacePosition = null;

        public SurfacePosition Surface
        {
            get
            {
                return GetComponentInParent<SurfacePosition>();
            }
        }

        public bool IsInLimbo
        {
            get
            {
                // True only when the direct parent is the Limbo object.
                return transform.parent && transform.parent.gameObject.Equals(Place.Limbo);
            }
        }

        void OnValidate()
        {
            // Missing references are filled from children named HandPosition, SurfacePosition and
            // Mesh.
            if (handPosition == null) handPosition = transform.Find("HandPosition");
            if (surfacePosition == null) surfacePosition = transform.Find("SurfacePosition");
            if (mesh == null) mesh = transform.Find("Mesh");
        }

        void Set(Transform adjustment)
        {
            // Copies only the marker's local pose onto the mesh, so the item's own transform stays
            // on the slot or hand.
            mesh.localPosition = adjustment.localPosition;
            mesh.localEulerAngles = adjustment.localEulerAngles;
        }

        internal void AddArrow(Transform relative)
        {
            // An arrow already at exactly the same x and z is reused; otherwise a new one is
            // created and parented to the item.
            Transform t = Interactable.Arrows.FirstOrDefault(z => z.transform.position.x == relative.transform.position.x && z.transform.position.z == relative.transform.position.z);
            if (!t)
            {
                t = new GameObject("Arrow").AddComponent<Arrow>().transform;
                t.SetParent(transform);
            }
            t.position = relative.position;
            t.rotation = relative.rotation;
        }

        internal void AdjustSurfaceOffset()
        {
            Set(surfacePosition);
        }

        internal void AdjustHandOffset()
        {
            Set(handPosition);
        }

        public OccupiedPosition<Item> GetOccupiedPosition()
        {
            return GetComponentInParent<SurfacePosition>();
        }
    }
}
