/*
 * Keeps a list of named buttons under container, one ButtonData per name. Selecting an entry finds
 * the same-named child's Interactable and uploads an input command with its default action;
 * right-clicking opens it. Show fills the name and description, renders the focused object into
 * renderTexture, renders each listed entity into its button, then activates the panel. Hide
 * deactivates the panel, closes the radial menu and restores the focused object's layer saved by
 * Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renlavex.UI
{
  public class ListScript : MonoBehaviour
  {
    private List<ButtonData> data = new List<ButtonData>();

    public GameObject container;
    private GameObject buttonPrefab;

    public Text descriptionText;
    public Text nameText;
    public RenderTexture renderTexture;

    public Text itemTitle;
    public Text itemDescription;
    public RawImage itemRender;

    /// <summary>
    /// Loads the button prefab on first use and always returns true, so Add only depends on the
    /// duplicate check.
    /// </summary>
    bool Initialized
    {
      get
      {
        if (buttonPrefab == null)
          buttonPrefab = PrefabManager.Get("ListButton");
        return true;
      }
    }

    public Transform Find(string name)
    {
      return container.transform.Find(name);
    }

    // The result of Show
    private GameObject focus;

    // Adds item to container if it is not already there
    // Returns null if item already exists
    public GameObject Add(string name, string description = "")
    {
      // Names are unique in data, so a second Add with the same name returns null and adds
      // nothing.
      if (Initialized && !data.Any(z => z.name.Equals(name)))
      {
        ButtonData buttonData = new ButtonData(buttonPrefab, container.transform, OnSelected, OnRightClick, name, description, itemDescription, itemTitle, itemRender);
        data.Add(buttonData);
        return buttonData.gameObject;
      }
      return null;
    }

    private void OnRightClick(ButtonData data)
    {
      // Looks up the child of container with the entry's name; entries with no Interactable are
      // ignored.
      Interactable inter = Find(data.name).Interactable();
      if (inter != null)
      {
        inter.OpenIfActive(true);
      }
    }

    private void OnSelected(ButtonData data)
    {
      // Selecting an item
      var inter = Find(data.name).Interactable();
      if (inter != null)
        Messenger.Upload($"input {inter.defaultAction} {data.name}");
    }

    public void Remove(string name)
    {
      // Removes the entry from data and destroys the child found by name, so both stay in step.
      data.RemoveAll(z => z.name == name);
      Transform ele = container.transform.Find(name);
      if (ele != null)
        Destroy(ele.gameObject);
    }

    public void Clear()
    {
      // Destroys each entry's object, then empties data so later Adds of the same names succeed.
      foreach (ButtonData listElement in data)
      {
        Destroy(listElement.gameObject);
      }

      data.Clear();
    }

    /// <summary>
    /// The focused object's layer, saved in Show and restored in Hide.
    /// </summary>
    private int defaultLayer;

    // Petty hack to show a preview of an item
    public void Show(GameObject focus, string desc)
    {
      this.focus = focus;
      // Shows only the text after the last '.', e.g. "Room.Chest" gives "Chest"; with no dot
      // LastIndexOf is -1 and the whole name is kept.
      nameText.text = focus.name.Substring(focus.name.LastIndexOf('.') + 1);
      descriptionText.text = desc;
      // Saved before AdjustFocus so Hide can hand the layer back to ClearFocus.
      defaultLayer = focus.layer;
      // Push the focused
      focus.AdjustFocus(renderTexture);
      // For each item, render it
      foreach (ButtonData button in data)
      {
        // Each button name is looked up in Place, so entries are expected to name placed entities.
        Entity ele = Place.Find(button.name).Entity();
        if (ele.FocusCamera)
          ele.FocusCamera.GetComponent<FocusCamera>().Render(button.render);
      }
      gameObject.SetActive(true);
    }

    public void Cancel()
    {
      Messenger.Upload($"input Cancel");
    }

    public void Hide()
    {
      gameObject.SetActive(false);
      // Hiding the list also closes the radial menu.
      UIManager.menu.Close();
      // Restore the focused
      if (focus)
      {
        focus.ClearFocus(defaultLayer);
      }
    }
  }
}
