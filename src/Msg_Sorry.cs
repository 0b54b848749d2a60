/*
 * Opens the popup once when the SaySorry flag is 1, then clears the flag and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Msg_Sorry : MonoBehaviour 
{
	public GameObject Popup;

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("SaySorry",0)==1)
		{
			Popup.SetActive (true);
			PlayerPrefs.SetInt ("SaySorry", 0);
			PlayerPrefs.Save ();
		}
	}
}
