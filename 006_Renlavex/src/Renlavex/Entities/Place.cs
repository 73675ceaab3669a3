/*
 * A location in the scene with a Spawn point and camera regions. Static helpers resolve the shared
 * Limbo object and look objects up by name, preferring the place that the camera target is in.
 */
using Renlavex.Controls;
using Renlavex.Extensions;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Entities
{
    public class Place : MonoBehaviour
    {
        static GameObject limbo = null;
        Transform spawn = null;

        public static GameObject Limbo
        {
            get
            {
                // The cache is shared across all places and is looked up again if the cached
                // object is gone.
                if (limbo == null)
                    limbo = GameObject.Find(LimboString);

                return limbo;
            }
        }

        public Transform Spawn
        {
            get
            {
                if (spawn == null)
                {
                    spawn = transform.Find("Spawn", true);
                }

                return spawn;
            }
        }

        static Place current
        {
            get
            {
                // The current place is the one containing the camera's target, or null when there
                // is no target.
                if (Controls.Camera.Target == null) return null;
                return Controls.Camera.Target.CurrentPlace;
            }
        }

        List<CameraRegion> cameraRegions
        {
            get
            {
                // Loaded lazily from the Cameras child. If that yields nothing, the search repeats
                // on each access.
                if (_cameraRegions.Count == 0)
                {
                    Transform t = transform.Find("Cameras");
                    _cameraRegions = t ? t.GetComponentsInChildren<CameraRegion>().ToList() : new List<CameraRegion>();
                }
                return _cameraRegions;
            }
        }

        internal UnityEngine.Camera GetActiveCamera(Transform transform)
        {
            foreach (var region in cameraRegions)
            {
                // The first region in the list that contains the position wins.
                if (region.Contains(transform.position))
                    return region.Camera;
            }
            return null;
        }

        public static GameObject Find(string name, Place place = null)
        {
            GameObject result = null;
            // An explicit place limits the search to that place, with no fallback.
            if (place != null) return place.gameObject.FindRecursive(name);

            if (current != null)
                result = current.gameObject.FindRecursive(name);

            // Unlike Limbo, this lookup does not cache; it is skipped when no object is named Limbo.
            GameObject limboObject;
            if (!result && (limboObject = GameObject.Find(LimboString)))
                result = limboObject.gameObject.FindRecursive(name);

            // As a last resort, searches the whole scene by name, which only finds active objects.
            if (!result)
                result = GameObject.Find(name);

            return result;
        }

        List<CameraRegion> _cameraRegions = new List<CameraRegion>();

        public const string LimboString = "Limbo";
    }
}
