using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the general rewarded video tagged DailyBonus when loaded. The reward doubles the daily
/// reward and advances the incremental rewarded-video achievement.
/// </summary>
public class VideoAd_For_DailyBonus : MonoBehaviour {
	public DailyRewardManager DRM;
	public AchievementHolder AH;

	public void ShowVideoAd(){
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) {
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("DailyBonus");
		}
	}

	public void GiveReward_DoubleReward(){
		DRM.OnRewardDoubled ();
		AH.AM.SubmitAchievement_RewardVideos_Incremental ();
	}
}
