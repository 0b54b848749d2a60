using UnityEngine;

/// <summary>
/// Shows the general rewarded video tagged Credits when loaded. The reward adds RewardCredits to
/// the stored Credits value and spawns the BestRecord effect.
/// </summary>
public class VideoAd_For_ExtraCredits : MonoBehaviour {
	public int RewardCredits;
	public Transform ParticlePos;
	
	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("Credits");
		}
	}
	
	public void GiveReward_ExtraCredits(){
		// An unset value counts as 0, so with 150 stored and RewardCredits 50 the value becomes
		// 200; Save writes it at once.
		PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits", 0) + RewardCredits);
		PlayerPrefs.Save ();
		GameObject G = Instantiate (Resources.Load ("BestRecord")as GameObject);
		G.transform.position = ParticlePos.position;
	}
}
