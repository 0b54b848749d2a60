/*
 * Shows the general rewarded video tagged Continue_With_45_Seconds when one is loaded. The reward
 * spawns the BestRecord effect at ParticlePos and calls UI_Manager's timed continue after a level
 * fail.
 */
using UnityEngine;

public class VideoAd_For_ContinueWith_Time : MonoBehaviour {
	public UI_Manager UM;
	public Transform ParticlePos;
	
	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("Continue_With_45_Seconds");
		}
	}
	
	public void GiveReward_ContinueWith(){
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;

		UM.Continue_From_Level_Fail_Time ();
	}
}
