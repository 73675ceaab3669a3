// Stand-in for the Unity engine: scene loading. Scenes are Unity assets that are not here, so
// loading one only clears the current one.
namespace UnityEngine.SceneManagement
{
    using System.Linq;

    public static class SceneManager
    {
        /// <summary>
        /// Destroys, at the end of the frame, every root GameObject not kept by DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in GameObject.Scene.Where(z => z.transform.parent == null && !z.keptOnLoad).ToList())
                Object.Destroy(root);
        }

        /// <summary>
        /// Nothing to unload: the stand-in holds no scenes.
        /// </summary>
        public static void UnloadSceneAsync(string sceneName) { }
    }

    public struct Scene
    {
        /// <summary>
        /// The GameObjects without a parent, inactive ones included.
        /// </summary>
        public GameObject[] GetRootGameObjects() => GameObject.Scene.Where(z => z.transform.parent == null).ToArray();
    }
}
