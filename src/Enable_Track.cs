/*
 * Chooses and spawns this level's track in Awake, then passes its level data to the UI manager
 * and, when both exist, its camera anchor to the smart camera. Bonus levels take precedence and
 * reuse the scene's BonusVariations object after BM builds it; otherwise GameType 0 loads a
 * single-player track prefab by level number and any other game type a multiplayer one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enable_Track : MonoBehaviour 
{
	public int Selected_Track = 0;

	public UI_Manager UM;
	Transform T;
	GameObject GO;
	public BonusManager BM;
	public SmartCamera SMc;

	void Awake()
	{
		// Defaults to level 1 when no level was saved.
		Selected_Track = PlayerPrefs.GetInt ("Selected_Level", 1);

		if (Main_Menu_UI.isBonusLevel)
		{
			BM.CalculateBonusLevel ();
			GO = FindObjectOfType<BonusVariations> ().gameObject;
		}
		else if (PlayerPrefs.GetInt ("GameType", 0) == 0) 
		{
			GO = Instantiate (Resources.Load ("Track_" + Selected_Track.ToString ())) as GameObject;
		} 
		else if (Selected_Track <= PhotonMultiplayerManager.MultiplayerMaxLevels && Selected_Track >= PhotonMultiplayerManager.MultiplayerMinLevels) 
		{
			GO = Instantiate (Resources.Load ("Track_Multiplayer_" + Selected_Track.ToString ())) as GameObject;
		} 
		else 
		{
			// Level outside the multiplayer range: no track is loaded, so there is no level data
			// to hand on.
			FindObjectOfType<PhotonMultiplayerManager> ().WhenPlayerDisconnectedWhileLoading ();
			return;
		}

		UM.LD = GO.GetComponent<Track_Data> ().LD;

		if (SMc && UM.LD && UM.LD.CameraObj) 
		{
			SMc.VectorObj = UM.LD.CameraObj;
		}
	}
}
