/*
 * Ends the session. The action succeeds as soon as it starts, and its success handler stops the
 * ActionManager and resets Input. It then destroys every GameObject found except the one named
 * ActionManager and loads the "Loading" scene.
 */
using Renlavex.Controls;
using UnityEngine.SceneManagement;

namespace Renlavex.Actions
{
    /// <summary>
    /// Stops all actions, clears the scene and returns to the loading scene.
    /// </summary>
    [System.Serializable]
    public class Quit : Action
    {
        public override string Name { get { return "Quit"; } }
        public override int ArgumentCount { get { return 0; } }
        protected override void OnStart()
        {
            Succeed();
        }
        protected override void OnSucceed()
        {
            ActionManager.Stop();
            Input.Reset();
            foreach (UnityEngine.GameObject obj in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>())
                if (obj.name != "ActionManager") UnityEngine.Object.Destroy(obj);
            SceneManager.LoadScene("Loading");
        }
    }
}
