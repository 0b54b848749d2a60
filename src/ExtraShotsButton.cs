/*
 * Lets the player spend Cost credits, stored in PlayerPrefs, for RewardShots extra shots. The
 * button is greyed out and disabled while credits fall short.
 */
using UnityEngine;

public class ExtraShotsButton : MonoBehaviour 
{
	public int Cost, RewardShots;
	public UI_Manager UM;
	public CanvasGroup CG, CGButton;
	public GameObject Popup;
	void Start () 
	{
		CheckButton ();
		InvokeRepeating ("CheckButton", 0.01f, 0.5f);
	}



	public void OnBuyExtraShots()
	{
		if(PlayerPrefs.GetInt("Credits", 0) >= Cost)
		{
			UM.Shots_Left += RewardShots;
			AnalyticsManager.LogEvent_GA("Multiplayer", "Get_More_Shots", "Shots_" +RewardShots.ToString ());
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits",0) - Cost);
			PlayerPrefs.Save ();
			Popup.SetActive (false);
		}
		// Rechecking right after a purchase updates the button at once instead of waiting for the
		// next repeat.
		CheckButton ();
	}


	/// <summary>
	/// Checks credits again every half second, so the button stays current as credits change.
	/// </summary>
	void CheckButton()
	{
		if(PlayerPrefs.GetInt("Credits", 0) < Cost)
		{
			CG.interactable = false;
			CG.alpha = 0.6f;
		}
		else
		{
			CG.interactable = true;
			CG.alpha = 1;
		}
	}
}
