using UnityEngine;

/// <summary>
/// Shows the second rewarded video slot tagged Shots when loaded. The reward spawns the BestRecord
/// effect, logs completion and gives the player extra shots.
/// </summary>
public class VideoAd_For_ExtraShots : MonoBehaviour {
	public UI_Manager UM;
	public GameObject Popup;
	public Transform ParticlePos;
	
	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_2_Shots.IsLoaded ()) {
			print ("Going from here");
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_2_Shots("Shots");
		}
	}
	
	public void GiveReward_ExtraShots(){
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;

		// The analytics label depends on whether a bonus level is being played.
		if (Main_Menu_UI.isBonusLevel) {
			AnalyticsManager.LogEvent_GA ("Rewarded_Video", "BonusLevel_ExtraShots", "Completed");
		} else {
			AnalyticsManager.LogEvent_GA ("Rewarded_Video", "GamePlay_ExtraShots", "Completed");
		}

		// Adds three shots to UI_Manager's remaining count.
		UM.Shots_Left += 3;
	}
}
