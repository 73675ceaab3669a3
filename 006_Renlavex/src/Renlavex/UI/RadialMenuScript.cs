/*
 * Runs the radial action menu for one target. Open stores the target, turns off game input, clears
 * old buttons, builds a ButtonData per Interactable.Button, lays them out on a circle and picks
 * list or radial mode. Selected uploads "input <button> <target>" and closes; right-clicking a
 * button or clicking the background or list also closes. Close turns input back on and raises
 * onClosed.
 */
using System;
using System.Collections.Generic;
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Input = Renlavex.Controls.Input;

namespace Renlavex.UI
{
  public class RadialMenuScript : MonoBehaviour
  {
		private string target;
		private GameObject menuButtonPrefab;

		public GameObject background;
		public Text description;
		public Text description2;
		public GameObject list;
		public GameObject container;

    /// <summary>
    /// Captured from the main panel's local position in OnValidate and applied in list mode.
    /// </summary>
    [SerializeField] Vector3 subMenuLocation;

		//-----------------------------------------------
		// Submenu
		public RawImage renderTexture;
    public Text title;

		//-----------------------------------------------
		public delegate void Closed();
    public event Closed onClosed;

    //-----------------------------------------------
    Transform main
    {
      // The panel holding the list; it is what gets moved in both modes.
      get { return list.transform.parent; }
    }

    /// <summary>
    /// The button prefab is looked up by this type's name, "RadialMenuButton".
    /// </summary>
    string RadialButtonPrefabName { get { return typeof(RadialMenuButton).Name; } }

    //-----------------------------------------------
    void OnValidate()
    {
      subMenuLocation = main.GetComponent<RectTransform>().localPosition;
    }

    void Start()
    {
      
      // Start runs once, so each object gets one close entry added.
      SetCloseTrigger(background);
      SetCloseTrigger(list);
    }

    public void Open(string target, List<Interactable.Button> buttons, bool listMode)
	{
		this.target = target;
		Input.isEnabled = false;
		gameObject.SetActive(true);

		// Destroy is deferred to the end of the frame, so old buttons linger until then while new
		// ones are added.
		Clear();

    Rearrange(buttons);

    MenuMode(listMode);

		}

		private void MenuMode(bool listMode)
		{
			title.text = listMode ? target : string.Empty;
			renderTexture.enabled = listMode;
			title.enabled = listMode;

			description2.transform.parent.gameObject.SetActive(listMode);
			description.transform.parent.gameObject.SetActive(!listMode);

			// List mode needs the target to be a placed entity with a FocusCamera, which renders
			// into the menu's raw image.
			if (listMode)
			{
				main.GetComponent<RectTransform>().localPosition = subMenuLocation;
				Place.Find(target).Entity().FocusCamera.GetComponent<FocusCamera>().Render(renderTexture.texture as RenderTexture);
			}
			else
				main.transform.position = UnityEngine.Input.mousePosition; // Only moves the main list
		}

    void Rearrange(List<Interactable.Button> buttons)
    {
      List<ButtonData> buttonDatas = new List<ButtonData>();
      foreach(Interactable.Button b in buttons)
      {
        buttonDatas.Add(CreateButton(b.name, b.icon, b.description));
      }

      Rearrange(buttonDatas);
    }

		internal ButtonData CreateButton(string name, string icon, string description)
		{
			if (menuButtonPrefab == null)
				menuButtonPrefab = PrefabManager.Get(RadialButtonPrefabName);

			// The right-click callback ignores its argument and just closes the menu.
			return new ButtonData(menuButtonPrefab, container.transform, Selected, z => { Close(); }, name, description, this.description2, this.description, icon);
		}

		void Rearrange(List<ButtonData> buttons)
    {
      // Get total element count for angle, then set each element with corresponding loop iteration
      float MAX_BUTTON = 0.48f;
      float MIN_BUTTON = 0.015f;

      float radius = 85f;

      // A floor of 2 keeps a single button at the top instead of dividing the circle by one; i = 1
      // is then skipped.
      int count = Math.Max(buttons.Count, 2);
      // Buttons beyond five each shrink the scale by MIN_BUTTON; e.g. 8 buttons give reduction 3
      // and scale 0.48 - 0.045 = 0.435 on x and y.
      int reduction = Mathf.Max(0, buttons.Count - 5);
      for (int i = 0; i < count; i++)
      {
        if (i >= buttons.Count)
          continue;

        // Determine position of radial menu entry
        float rads = 2f * Mathf.PI / count * i;
        float sin = Mathf.Sin(rads);
        float cos = Mathf.Cos(rads);

        // Setup item
        Transform t = buttons[i].gameObject.transform;

        // Set parent
        t.SetParent(container.transform, false);
        // Shrink icon as there are more entries

        t.localScale = new Vector3(
          Mathf.Min(MAX_BUTTON, MAX_BUTTON - MIN_BUTTON * reduction),
          Mathf.Min(MAX_BUTTON, MAX_BUTTON - MIN_BUTTON * reduction),
          MAX_BUTTON);

        // Sine on x and cosine on y put button 0 at the top and go clockwise, e.g. 90 degrees
        // gives (85, 0), to the right.
        t.localPosition = new Vector3(sin, cos, 0f) * radius;
      }
    }

    void Clear()
    {
      foreach (Transform child in container.transform)
      {
        Destroy(child.gameObject);
      }
    }

		public void Close()
		{
			// The active check makes repeated Close calls harmless, so onClosed fires once per
			// open.
			if (gameObject.activeSelf)
			{
				Input.isEnabled = true;
				gameObject.SetActive(false);

				onClosed?.Invoke();
			}
		}

    void SetCloseTrigger(GameObject target)
    {
      EventTrigger trigger = target.GetComponent<EventTrigger>();
      if (!trigger)
        trigger = target.AddComponent<EventTrigger>();

      EventTrigger.Entry entry = new EventTrigger.Entry();
      entry.eventID = EventTriggerType.PointerClick;

      // Any click on the object closes the menu.
      entry.callback.AddListener((eventData) => { Close(); });
      trigger.triggers.Add(entry);
    }

    public void Selected(ButtonData data)
    {
      Messenger.Upload($"input {data.name} {target}");
      Close();
    }
  }
}
