/*
 * Base class for scene objects that carry an Interactable, giving them named transforms for
 * positioning, looking, effects and a focus camera.
 */
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    public abstract class Entity : MonoBehaviour
    {
        private Interactable interactable;

        [SerializeField]
        protected Transform effectPosition = null;

        public virtual Transform DefaultPosition
        {
            get
            {
                return transform;
            }
        }

        public Interactable Interactable
        {
            get
            {
                // Looked up once and then cached; the check also catches a destroyed component.
                if (!interactable)
                    interactable = gameObject.Interactable();

                return interactable;
            }
        }

        public Transform EffectPosition
        {
            get
            {
                return effectPosition;
            }
        }

        public virtual Transform LookPosition
        {
            get
            {
                return transform;
            }
        }

        public Camera FocusCamera
        {
            get
            {
                // Searched by name on every access rather than cached. The camera may be inactive,
                // because GetComponentInChildren is called with includeInactive.
                var t = transform.Find("FocusCamera", true);
                if (t)
                    return t.GetComponentInChildren<Camera>(true);
                else
                    return null;
            }
        }

        public Place CurrentPlace
        {
            get
            {
                // Returns the nearest Place on this object or its parents, or null when the entity
                // is not under one.
                return GetComponentInParent<Place>();
            }
        }

        /// <summary>
        /// The tag is ignored here, so every tag yields the same EffectPosition.
        /// </summary>
        internal virtual Transform GetEffectPosition(string tag)
        {
            return EffectPosition;
        }
    }
}
