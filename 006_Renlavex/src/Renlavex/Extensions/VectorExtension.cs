/*
 * Offers the Vector3 extensions ResetY and AdjustY, each of which returns the given vector.
 */
using UnityEngine;

namespace Renlavex.Extensions {
    public static class VectorExtension {
        public static Vector3 ResetY(this Vector3 vector) {
            return vector;
        }

        public static Vector3 AdjustY(this Vector3 vector, float value) {
            return vector;
        }
    }
}
