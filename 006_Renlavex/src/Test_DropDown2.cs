/*
 * Fills this dropdown with outfit names of the character chosen in the main dropdown, then applies
 * the selected outfit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Test_DropDown2 : MonoBehaviour
{
	public Dropdown main;
	public Dropdown dropdown;
	public List<Test_Outfits> chars;

	void Start()
	{
		dropdown = GetComponent<Dropdown>();
		dropdown.options.Clear();
		chars = main.GetComponent<Test_DropDown>().chars;
		dropdown.options.AddRange( chars[main.value].outfits.Select(z=> new Dropdown.OptionData(z.name)).ToList());
		ChangeChar();
	}

	/// <summary>
	/// Reruns Start to rebuild the options from the current main selection.
	/// </summary>
	internal void Refill() => Start();

	public void ChangeChar() => chars[main.value].Reset(dropdown.value);
}
