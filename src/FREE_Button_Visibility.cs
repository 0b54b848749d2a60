/*
 * Hides Obj for good once its button is clicked, remembering the click as 1 under the PlayerPrefs
 * key buttonID.
 */
using UnityEngine;


public class FREE_Button_Visibility : MonoBehaviour 
{
	public string buttonID;
	public GameObject Obj;
	
	void OnEnable()
	{
		if (PlayerPrefs.GetInt (buttonID, 0) == 1) 
		{
			Obj.SetActive (false);
		}
	}
	public void OnClickMe()
	{		
		PlayerPrefs.SetInt (buttonID, 1);
		PlayerPrefs.Save ();
		Obj.SetActive (false);
	}
}
