using Renlavex.Entities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renlavex.UI
{
  /// <summary>
  /// Shows one ButtonData in the radial menu. Set copies its name and chooses an icon, preferring
  /// the icon texture over the render; pointer enter and exit toggle the description, and a click
  /// hides it and then forwards left or right clicks to the data.
  /// </summary>
  public class RadialMenuButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
  {
    public GameObject icon;
    ButtonData data;

    internal void Set(ButtonData data)
    {
      this.data = data;
      name = data.name;
      Texture2D sprite = data.icon;
      if(sprite)
        icon.GetComponent<RawImage>().texture = sprite;
      else if(data.render)
        icon.GetComponent<RawImage>().texture = data.render;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      data.ShowDescription(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      data.ShowDescription(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      // The description is hidden for any click; middle clicks do nothing else.
      data.ShowDescription(false);
      if(eventData.button == PointerEventData.InputButton.Left)
        data.LeftClick();

      else if(eventData.button == PointerEventData.InputButton.Right)
        data.RightClick();
    }
  }
}
