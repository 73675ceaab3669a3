using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Controls
{
    /// <summary>
    /// The game's view: the entity it follows and, by mode, the camera that shows it.
    /// </summary>
    public static class Camera
    {
        public enum CameraMode
        {
            Track,
            Follow,
            Focus
        }

        private static UnityEngine.Camera tracking;

        public static Entity Target { get; set; }
        public static CameraMode Mode { get; set; }

        /// <summary>
        /// The transition curve that camera moves follow, kept by an AnimationCurveInstance in the
        /// scene.
        /// </summary>
        public static AnimationCurveInstance Curve => Object.FindObjectOfType<AnimationCurveInstance>();

        /// <summary>
        /// Track: the camera of the region the target entered last. Follow: the camera rig of the
        /// followed character. Focus: the target's focus camera. Null without a target.
        /// </summary>
        public static UnityEngine.Camera ActiveCamera
        {
            get
            {
                if (Target == null) return null;
                if (Mode == CameraMode.Follow) return (Target as Character)?.CameraRig;
                if (Mode == CameraMode.Focus) return Target.FocusCamera;
                return tracking;
            }
        }

        /// <summary>
        /// A camera region's camera takes over tracking when the target enters the region.
        /// </summary>
        public static void ChangeTrackingCamera(UnityEngine.Camera camera, GameObject entered)
        {
            if (Target != null && entered == Target.gameObject) tracking = camera;
        }
    }
}
