/*
 * Marks a trigger region whose first child camera takes over tracking when a collider enters, and
 * tests points against its box collider.
 */
using Renlavex.Controls;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities {
    public class CameraRegion : MonoBehaviour {
        UnityEngine.Camera _camera;
        internal UnityEngine.Camera Camera {
            get {
                // The camera is cached on first access, so the region needs a Camera on its first
                // child.
                if (_camera == null) _camera = transform.GetChild(0).GetComponent<UnityEngine.Camera>();
                return _camera;
            }
        }

        /// <summary>
        /// Looked up on every access, not cached.
        /// </summary>
        internal Place Place {
            get {
                return GetComponentInParent<Place>();
            }
        }

        void OnTriggerEnter(Collider other) {
            Renlavex.Controls.Camera.ChangeTrackingCamera(Camera, other.gameObject);
        }

        internal bool Contains(Vector3 focused) {
            return GetComponent<BoxCollider>().Contains(focused);
        }
    }
}
