using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Marks a part of an interactable object, such as a child with its own collider, that stands
    /// for the Interactable above it.
    /// </summary>
    public class InteractableMouseEvent : MonoBehaviour
    {
        public Interactable Interactable()
        {
            return GetComponentInParent<Interactable>();
        }
    }
}
