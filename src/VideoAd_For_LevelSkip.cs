using System;
using UnityEngine;
using UnityEngine.SceneManagement;
// Gives the player an option to see a Rewarded Video Ad for skipping levels.
public class VideoAd_For_LevelSkip : MonoBehaviour
{
    public UI_Manager UM;
    public void ShowVideoAd()
    {
        // If no ad is loaded, the tap does nothing and gives no feedback.
        if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded())
            Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall("LevelSkip");            
    }
    
    public void GiveReward_SkipLevel()
    {
        Instantiate(Resources.Load("BestRecord") as GameObject);
        // Increasing number of levels played by 1. (Skipping it)
        PlayerPrefs.SetInt("Levels_Played", UM.LevelsPlayedTotal + 1);
        PlayerPrefs.SetInt("Selected_Level", UM.Selected_Level + 1);
        PlayerPrefs.Save();
        UM.Panel_Gizmos.SetActive(false);
        // The counter is never reset here. Once it reaches 3, every later skip overwrites the
        // stored skip date with today.
        PlayerPrefs.SetInt("TotalSkipsByVideo", PlayerPrefs.GetInt("TotalSkipsByVideo", 0) + 1);
        PlayerPrefs.Save();
        if (PlayerPrefs.GetInt("TotalSkipsByVideo", 0) >= 3)
        {
            PlayerPrefs.SetInt("LastSkipDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("LastSkipMonth", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("LastSkipYear", System.DateTime.Now.Year);
        }

        // Restore normal time before loading, in case the game was paused.
        Time.timeScale = 1;
        FindObjectOfType<Loading_Manager>().Load_Level(SceneManager.GetActiveScene().buildIndex - 1, 0.5f, true, true);

        // UM.Selected_Level is not updated here, so this logs the level that was skipped.
        AnalyticsManager.LogEvent_GA("Rewarded_Video", "LevelSkipButton", "Level_" + UM.Selected_Level.ToString());
    }
}
