using System;
using UnityEngine;
using UnityEngine.SceneManagement;
public class VideoAd_For_LevelSkip_LevelSelection : MonoBehaviour
{
    public Main_Menu_UI MMU;
    public void ShowVideoAd()
    {
        if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded())
            Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("LevelSkip_LS");
    }

    public void GiveReward_SkipLevel()
    {
        // This shares the counter and date keys with the in-game skip, so both paths count toward
        // the same limit.
        PlayerPrefs.SetInt("TotalSkipsByVideo", PlayerPrefs.GetInt("TotalSkipsByVideo", 0) + 1);
        PlayerPrefs.Save();
        if (PlayerPrefs.GetInt("TotalSkipsByVideo", 0) >= 3)
        {
            PlayerPrefs.SetInt("LastSkipDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("LastSkipMonth", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("LastSkipYear", System.DateTime.Now.Year);
        }
        MMU.OnLevelUnlocked_ByVideo();        
    }
}
