/*
 * Shows the general rewarded video tagged Continue_After_Fail, but only if one is loaded. The
 * reward spawns the BestRecord effect at ParticlePos and resumes the failed level through
 * UI_Manager.
 */
using UnityEngine;

public class VideoAd_For_ContinueWith : MonoBehaviour {
	public UI_Manager UM;
	public Transform ParticlePos;

	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("Continue_After_Fail");
		}
	}

	public void GiveReward_ContinueWith(){
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;
		UM.Continue_From_Level_Fail ();
	}
}
