using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Test_DropDown : MonoBehaviour
{
    public Test_DropDown2 dropdown2;
    public Dropdown dropdown;
    public List<Test_Outfits> chars;

    private void OnValidate()
    {
        dropdown = GetComponent<Dropdown>();
        dropdown.options.Clear();
        // Each Animator in the scene is expected to carry Test_Outfits. Option i matches chars[i].
        // Inactive ones count too, since ChangeChar deactivates all but the selected character.
        chars = gameObject.scene.GetRootGameObjects().SelectMany(z => z.GetComponentsInChildren<Animator>(true)).Select(z => z.GetComponent<Test_Outfits>()).ToList();

        dropdown.options.AddRange(chars.Select(z => new Dropdown.OptionData(z.name)).ToList());
        ChangeChar();
    }

    public void ChangeChar()
    {
        for (int i =0; i < chars.Count; i++)
        {
            // Only the selected character stays active.
            chars[i].gameObject.SetActive(dropdown.value == i);
        }
        dropdown2.Refill();
    }
}
