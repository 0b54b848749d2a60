/*
 * Writes 1 for InputType and ControlSide only when each key is absent, so choices already saved
 * are kept.
 */
using UnityEngine;

public class DefaultControls : MonoBehaviour 
{
	void Awake()
	{
		if (!PlayerPrefs.HasKey ("InputType")) 
		{
			PlayerPrefs.SetInt ("InputType", 1);
			PlayerPrefs.Save ();
		}

		if (!PlayerPrefs.HasKey ("ControlSide")) 
		{
			PlayerPrefs.SetInt ("ControlSide", 1);
			PlayerPrefs.Save ();
		}
	}
}
