/*
 * On Start, publishes this object and its child UI parts through static properties so other code
 * can reach them; they stay null until then. Cancel uploads "input Key Cancel".
 */
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renlavex.UI
{
  public class UIManager : MonoBehaviour {

    // Colors for the skybox and lighting
		public Material daySky, nightSky, dayForest, nightForest;
    public GameObject DayLight, NightLight;



    public static UIManager uiManager { get; set; }
    // List at left of screen
    public static ListScript list { get; private set; }
    public static DialogueScript dialog { get; private set; }
    public static GameObject fadeScreen { get; private set; }

    public static GameObject narration { get; set; }

    public static RadialMenuScript menu { get; set; }

	  void Start()
    {
      uiManager = this;

	    // The code reads index 0 as the fade screen and index 1 as the narration object, following
	    // the order of the names.
	    GameObject[] objects = gameObject.Find(new[] {"FadeScreen", "Narration"});
			fadeScreen = objects[0];
      narration = objects[1];

			// Passing true also finds inactive children, so hidden panels are still registered.
			dialog = GetComponentInChildren<DialogueScript>(true);
      list = GetComponentInChildren<ListScript>(true);
      menu = GetComponentInChildren<RadialMenuScript>(true);
    }

    public void Cancel()
    {
      Messenger.Upload("input Key Cancel");
    }
	}
}
