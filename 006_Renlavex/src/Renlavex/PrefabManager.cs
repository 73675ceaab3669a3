using UnityEngine;

namespace Renlavex
{
    /// <summary>
    /// The prefabs in the game's Resources, by name.
    /// </summary>
    public static class PrefabManager
    {
        /// <summary>
        /// Null when there is no prefab of that name.
        /// </summary>
        public static GameObject Get(string name)
        {
            return Resources.Load<GameObject>(name);
        }
    }
}
