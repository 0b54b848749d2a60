using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the general rewarded video tagged DoubleReward_Multi when loaded. The reward hides the
/// Check_RewardedVideo object, spawns the BestRecord effect at ParticlePos, then doubles the reward
/// through UI_Manager.
/// </summary>
public class VideoAd_For_DoubleReward_Multi : MonoBehaviour {
	public UI_Manager UM;
	public Transform ParticlePos;
	public Check_RewardedVideo CRV;
	
	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("DoubleReward_Multi");
		}
	}
	
	public void GiveReward_Double(){
		CRV.gameObject.SetActive (false);
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;

		UM.DoubleTheReward_Multi ();
		
	}
}
