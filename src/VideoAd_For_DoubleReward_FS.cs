using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the general rewarded video tagged DoubleReward_FS when loaded. The reward doubles through
/// UI_Manager first, then spawns the BestRecord effect and hides the Check_RewardedVideo object
/// last.
/// </summary>
public class VideoAd_For_DoubleReward_FS : MonoBehaviour {
	public UI_Manager UM;
	public Transform ParticlePos;
	public Check_RewardedVideo CRV;
	
	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("DoubleReward_FS");
		}
	}
	
	public void GiveReward_Double(){
		UM.DoubleTheReward_FS ();
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;
		CRV.gameObject.SetActive (false);
		
	}
}
