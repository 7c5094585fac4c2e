/*
 * Lists the display's reported resolutions in a Dropdown, preselects the current one and applies
 * the chosen entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SCREEN : MonoBehaviour {

	Resolution[] resolutions;

	public Dropdown resolutionDropdown;
	void Start ()
	{
		resolutions = Screen.resolutions;
		resolutionDropdown.ClearOptions ();

		List<string> options = new List<string>();

		int currentResolutionIndex=0;


		for (int i = 0; i < resolutions.Length; i++) 
		{
			string option = resolutions[i].width +" x "+ resolutions[i].height;
			options.Add (option);

			// If no entry matches both width and height, index 0 stays selected; if several match,
			// the last one wins.
			if(resolutions[i].width == Screen.currentResolution.width)
			{
				if(resolutions[i].height == Screen.currentResolution.height)
				{
					currentResolutionIndex = i;
				}
			}
		}
		resolutionDropdown.AddOptions(options);
		resolutionDropdown.value = currentResolutionIndex;
		resolutionDropdown.RefreshShownValue();
	}
	/// <summary>
	/// Dropdown positions line up with resolutions because the options were added in the same
	/// order; the current fullscreen mode is kept.
	/// </summary>
	public void SetResolution(int Index)
	{
		Resolution resolution = resolutions [Index];
		Screen.SetResolution (resolution.width, resolution.height, Screen.fullScreen);
	}
	
}
