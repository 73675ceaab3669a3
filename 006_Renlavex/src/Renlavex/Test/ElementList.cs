/*
 * Base for test menu categories: subclasses supply the item names and a Select handler, and
 * Initialize asks for the male or female list and reads character from its own component.
 */
using System.Collections.Generic;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.Test
{
  public abstract class ElementList : MonoBehaviour
  {
    public string title;

    public abstract List<string> maleItems { get; }
    public string character
    {
      get
      {
        // Reads the Initialize on the same GameObject, so it yields "character1" or "character2"
        // depending on the selected gender.
        return GetComponent<Initialize>().character;
      }
    }

		/// <summary>
		/// Categories that do not override this show the same items for both genders.
		/// </summary>
		public virtual List<string> femaleItems
    {
      get
      {
        return maleItems;
      }
    }

    internal List<string> GetItems(bool male)
    {
      return male ? maleItems : femaleItems;
    }

    public abstract void Select(string item);
  }
}
