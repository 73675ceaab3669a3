// Stand-in for the Unity engine: the game's Resources. Prefabs, scenes and other assets are made in
// Unity and are not here, so a prefab comes back as a blank placeholder GameObject of that name
// and any other asset as nothing.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => null;

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(GameObject)) return null;
            if (!prefabs.TryGetValue(path, out GameObject prefab))
            {
                // A prefab is an asset, not a part of the scene; Instantiate puts copies there.
                prefabs[path] = prefab = new GameObject(path);
                GameObject.Scene.Remove(prefab);
            }
            return prefab as T;
        }

        /// <summary>
        /// Every object of the type, active or not, prefabs included.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            GameObject.Scene.Concat(prefabs.Values).SelectMany(z => z.Objects<T>()).ToArray();
    }

    public class TextAsset : Object
    {
        public string text { get; }
    }
}
