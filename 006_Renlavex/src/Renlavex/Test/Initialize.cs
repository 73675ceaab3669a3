/*
 * Builds the test menu. Create adds one category button per ElementList under this object, each
 * carrying that category's items for the current gender. Clicking a category fills elementList
 * with one button per item, and clicking an item calls the category's Select. Change swaps the
 * active character model and rebuilds the categories so their captured item lists match the new
 * gender.
 */
using System.Collections.Generic;
using System.Linq;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.Test
{
  public class Initialize : MonoBehaviour
  {
    [SerializeField] private GameObject categoryPrefab;
    [SerializeField] private GameObject elementPrefab;
    [SerializeField] private GameObject categoryList;
    [SerializeField] private GameObject elementList;
    [SerializeField] private GameObject maleCharacter;
    [SerializeField] private GameObject femaleCharacter;

    /// <summary>
    /// Selects both the shown character model and which item list each category returns.
    /// </summary>
    private bool male = true;

    public string character
    {
      get
      {
        return male ? "character1" : "character2";
      }
    }

    public void Change()
    {
      male = !male;

      femaleCharacter.SetActive(!male);
      maleCharacter.SetActive(male);

      // Needed because each category button captured the item list of the previous gender.
      Create();
    }

		private void Start()
		{
			Create();
		}

    private void Create()
    {
      // Clear all categories
			List<Transform> categories = categoryList.transform.Children().ToList();
      // Starts at index 1, so the first child of categoryList is kept and only later children are
      // destroyed.
      for (int i = 1; i < categories.Count; i++)
      {
        Destroy(categories[i].gameObject);
      }

      // Loop through all ElementList that are children and create a corresponding category
      foreach (ElementList element in GetComponentsInChildren<ElementList>())
      {
        // GetItems is called here, so the list is fixed when the button is made rather than when
        // it is clicked.
        CreateCategory(element.title, element.GetItems(male), element.Select);
      }
    }

    public void CreateCategory(string name, List<string> items, System.Action<string> Select)
    {
      GameObject panel = Instantiate(categoryPrefab, categoryList.transform);
      panel.name = name;
      Button button = panel.GetComponentInChildren<Button>();
      button.GetComponentInChildren<Text>().text = name;
      button.onClick.AddListener(() => CreateElements(items, Select));
    }

    private void CreateElements(List<string> items, System.Action<string> Select)
    {
	    // Clear all elements
	    List<Transform> categories = elementList.transform.Children().ToList();
	    // Removes every element button, so each category click replaces the previous category's
	    // items.
	    for (int i = 0; i < categories.Count; i++)
	    {
		    Destroy(categories[i].gameObject);
	    }

      // Create elements from list
      foreach (string item in items)
      {
      GameObject panel = Instantiate(elementPrefab, elementList.transform);
      panel.name = item;
      Button elementButton = panel.GetComponentInChildren<Button>();
      elementButton.GetComponentInChildren<Text>().text = item;
      // Passes the button's GameObject name; the panel was renamed to item, so the two agree when
      // the Button sits on the panel itself.
      elementButton.onClick.AddListener(() => Select(elementButton.name));
      }
    }
  }
}
