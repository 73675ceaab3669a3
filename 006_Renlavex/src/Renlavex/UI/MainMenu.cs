using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Entities;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renlavex.UI
{
  public class MainMenu : MonoBehaviour
  {
    public void OnStart()
    {
      // The start input is written before the menu scene unloads itself.
      ActionManager.WriteLine("input Selected Start");
      gameObject.SetActive(false);
	    SceneManager.UnloadSceneAsync("MainMenu");
    }

    public void OnExit()
    {
#if UNITY_EDITOR
      // Ends play mode through the editor API.
      EditorApplication.isPlaying = false;
#else
      Application.Quit();
#endif
    }
  }
}
