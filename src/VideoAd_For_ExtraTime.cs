using UnityEngine;

/// <summary>
/// Shows the second rewarded video slot, tagged ExtraTime, when loaded. The reward adds 45 seconds
/// to UI_Manager's remaining time, sets StartTime, clears isAskedForTime and spawns the BestRecord
/// effect.
/// </summary>
public class VideoAd_For_ExtraTime : MonoBehaviour {
	public UI_Manager UM;
	public Transform ParticlePos;

	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_2_Shots.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_2_Shots("ExtraTime");
		}
	}

	public void GiveReward_ExtraTime(){
		UM.T_Remaining += 45f;
		UM.StartTime = true;
		UM.isAskedForTime = false;
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;
	}
}
