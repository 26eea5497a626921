/*
 * Fills the dropdown with one "width x height" option, such as "1920 x 1080", for each entry in
 * Screen.resolutions, in the same order, so an option's index matches its resolution index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class DropdownResolution : MonoBehaviour
{
	public Dropdown dropdown;
	void Awake ()
	{
		PopulateDropdownList ();
	}
	public virtual void PopulateDropdownList ()
	{
		Resolution[] nativeResolutions = Screen.resolutions;
		dropdown.ClearOptions ();
		for (int i = 0; i < nativeResolutions.Length; i++)
		{
			string option = "" + nativeResolutions[i].width + " x " + nativeResolutions[i].height;
			dropdown.options.Add (new Dropdown.OptionData (option));
		}
	}
}
