using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps two rewarded video slots, Overall and 2_Shots. Whichever video completes, the reward is
/// picked by the shared RewardType string.
/// </summary>
public class Ad_Rewarded : MonoBehaviour
{
    //Rewarded type of video ad
    public enum Rewarded_Type: int
    {
        Overall = 0, //Rewarding :  Credits and Life
        Extra_Shots = 1 //Rewwarding : 2 Extra shots
    }

    public RewardBasedVideoAd rewardBasedVideo_Overall;
    public RewardBasedVideoAd rewardBasedVideo_2_Shots;

    /// <summary>
    /// These flags make sure the handlers are attached only once. Without them, every reload would
    /// add them again and each event would fire several times.
    /// </summary>
    private bool rewardBasedEventHandlersSet_Overall;
    private bool rewardBasedEventHandlersSet_2_Shots;

    //Used to keep track about the reward type
    public string RewardType;

    /// <summary>
    /// Set while an automatic retry after a failed load is pending; the retry clears it, so a slot
    /// keeps retrying every 2 seconds until a load succeeds.
    /// </summary>
    private bool FailTry_Overall;
    private bool FailTry_2_Shots;

    public bool isRewardedVideoRequested_Overall;
    public bool isRewardedVideoRequested_2_Shots;

    public static Ad_Rewarded instance;

    public bool EnableLogs; //DEBUG ONLY
    public Text T; //DEBUG ONLY

    private string ID_Rewarded_Overall = "YOUR_ADMOB_REWARDED_OVERALL_UNIT_ID";

    private string ID_Rewarded_2_Shots = "YOUR_ADMOB_REWARDED_2_SHOTS_UNIT_ID";

    public void Start()
    {
        // Other scripts reach this object through instance. It is only set in Start, so an earlier
        // caller would find it null.
        instance = this;

        //Its time to request video and keep it ready
        Invoke("ReauestRewardedVideoNow_Overall", 2f);
    }

    public void RequestRewardBasedVideo_Overall()
    {
        // Stops a second load while one is in flight. The flag is cleared only on fail, close or
        // complete.
        if (isRewardedVideoRequested_Overall == false)
        {
            if (EnableLogs && T)
            {
                T.text += "Requesting rewarded video : Overall\n";
            }

            isRewardedVideoRequested_Overall = true;
            // Both slots take the same RewardBasedVideoAd.Instance, so the Overall and 2_Shots
            // fields share one ad object and its events.
            rewardBasedVideo_Overall = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo_Overall.LoadAd(request, ID_Rewarded_Overall);

            if (!rewardBasedEventHandlersSet_Overall)
            {
                rewardBasedEventHandlersSet_Overall = true;

                // Called when an ad request has successfully loaded.
                rewardBasedVideo_Overall.OnAdLoaded += AdMobRewarded_OnVideoLoaded_Overall;
                // Called when an ad request failed to load.
                rewardBasedVideo_Overall.OnAdFailedToLoad += AdMobRewarded_OnVideoFailedToLoad_Overall;
                // Called when an ad is shown.
                rewardBasedVideo_Overall.OnAdOpening += AdMobRewarded_OnVideoOpen_Overall;
                // Called when the ad starts to play.
                rewardBasedVideo_Overall.OnAdStarted += AdMobRewarded_OnVideoStarted_Overall;
                // Called when the user should be rewarded for watching a video.
                rewardBasedVideo_Overall.OnAdRewarded += AdMobRewarded_OnVideoComplete_Overall;
                // Called when the ad is closed.
                rewardBasedVideo_Overall.OnAdClosed += AdMobRewarded_OnVideoClosed_Overall;
                // Called when the ad click caused the user to leave the application.
                rewardBasedVideo_Overall.OnAdLeavingApplication += AdMobRewarded_OnLeaveGame_Overall;
            }
        }
    }

    public void AdMobRewarded_OnVideoFailedToLoad_Overall(object sender, AdFailedToLoadEventArgs args)
    {
        if (EnableLogs && T)
        {
            T.text += "Rewarded video failed to load  : Overall " + args.Message + "\n";
        }

        // The field is set to null so Check_RewardedVideo stops treating this slot as pending.
        isRewardedVideoRequested_Overall = false;
        rewardBasedVideo_Overall = null;

        if (FailTry_Overall == false)
        {
            FailTry_Overall = true;
            Invoke("ReauestRewardedVideoNow_Overall", 2f);
        }
    }

    public void AdMobRewarded_OnVideoLoaded_Overall(object sender, System.EventArgs args)
    {
        if (EnableLogs && T)
        {
            T.text += "Rewarded video loaded : Overall\n";
        }
    }

    public void AdMobRewarded_OnVideoOpen_Overall(object sender, System.EventArgs args)
    {

    }

    public void AdMobRewarded_OnVideoStarted_Overall(object sender, System.EventArgs args)
    {

    }

    public void AdMobRewarded_OnVideoClosed_Overall(object sender, EventArgs args)
    {
        // Closing frees the slot and reloads after 1 second. This runs whether or not a reward was
        // earned.
        rewardBasedVideo_Overall = null;
        isRewardedVideoRequested_Overall = false;
        Invoke("ReauestRewardedVideoNow_Overall", 1f);
    }

    public void AdMobRewarded_OnLeaveGame_Overall(object sender, System.EventArgs args)
    {

    }


    public void AdMobRewarded_OnVideoComplete_Overall(object sender, Reward args)
    {
        if (EnableLogs && T)
        {
            T.text += "Rewarded video completed : Overall\n";
        }

        // These strings must match exactly what callers pass to Show_AdMobRewardedVideo_Overall.
        // An unknown value grants nothing, but the ad is still reloaded.
        if (RewardType == "Credits")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Credits\n";
            }

            // The 0.3 second delay lets the ad callback return before game objects are touched.
            Invoke("GiveReward_ExtraCredits", 0.3f);
        }
        else if (RewardType == "DailyBonus")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Daily Bonus\n";
            }

            Invoke("GiveReward_DailyBonus", 0.3f);
        }
        else if (RewardType == "Continue_After_Fail")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Continue\n";
            }

            Invoke("GiveReward_ContinueFixedShots", 0.3f);
        }
        else if (RewardType == "DoubleReward_FS")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Double Rewards Fixed shots\n";
            }

            Invoke("GiveReward_DoubleReward_FS", 0.3f);
        }
        else if (RewardType == "DoubleReward_TT")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Double time trial\n";
            }

            Invoke("GiveReward_DoubleReward_TT", 0.3f);
        }
        else if (RewardType == "DoubleReward_Multi")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Double multiplayer\n";
            }

            Invoke("GiveReward_DoubleReward_Multiplayer", 0.3f);
        }
        else if (RewardType == "Continue_With_45_Seconds")
        {
            if (EnableLogs && T)
            {
                T.text += "Giving Reward - Continue game time trial\n";
            }

            Invoke("GiveReward_ContinueTimeTrial", 0.3f);
        }
        else if (RewardType == "LevelSkip")
        {
            Invoke("GiveReward_SkipLevel", 0.3f);
        }
        else if (RewardType == "LevelSkip_LS")
        {
            Invoke("GiveReward_SkipLevel_LS", 0.3f);
        }
        else if (RewardType == "RandomOffer")
        {
            Invoke("GiveReward_RandomOffer", 0.3f);
        }

        // This clears the slot and queues another reload right after a reward. OnAdClosed then
        // does the same, so two reloads are queued.
        rewardBasedVideo_Overall = null;
        isRewardedVideoRequested_Overall = false;
        Invoke("ReauestRewardedVideoNow_Overall", 1f);
    }

    //Send reward to the required function
    //In this case we are sending reward on VideoAd_For_DailyBonus -> GiveReward_DoubleReward function.
    void GiveReward_DailyBonus()
    {
        // FindObjectOfType returns null if the target is not in the loaded scene, and this line
        // would then throw.
        FindObjectOfType<VideoAd_For_DailyBonus>().GiveReward_DoubleReward();
    }

    //In this case we are sending reward on VideoAd_For_ExtraCredits -> GiveReward_ExtraCredits function.
    void GiveReward_ExtraCredits()
    {
        FindObjectOfType<VideoAd_For_ExtraCredits>().GiveReward_ExtraCredits();
    }

    //In this case we are sending reward on VideoAd_For_ContinueWith -> GiveReward_ContinueWith function.
    void GiveReward_ContinueFixedShots()
    {
        FindObjectOfType<VideoAd_For_ContinueWith>().GiveReward_ContinueWith();
    }

    //In this case we are sending reward on VideoAd_For_DoubleReward_FS -> GiveReward_Double function.
    void GiveReward_DoubleReward_FS()
    {
        FindObjectOfType<VideoAd_For_DoubleReward_FS>().GiveReward_Double();
    }

    //In this case we are sending reward on VideoAd_For_DoubleReward -> GiveReward_Double function.
    void GiveReward_DoubleReward_TT()
    {
        FindObjectOfType<VideoAd_For_DoubleReward>().GiveReward_Double();
    }

    //In this case we are sending reward on VideoAd_For_DoubleReward_Multi -> GiveReward_Double function.
    void GiveReward_DoubleReward_Multiplayer()
    {
        FindObjectOfType<VideoAd_For_DoubleReward_Multi>().GiveReward_Double();
    }

    //In this case we are sending reward on VideoAd_For_ContinueWith_Time -> GiveReward_ContinueWith function.
    void GiveReward_ContinueTimeTrial()
    {
        FindObjectOfType<VideoAd_For_ContinueWith_Time>().GiveReward_ContinueWith();
    }

    void GiveReward_SkipLevel()
    {
        FindObjectOfType<VideoAd_For_LevelSkip>().GiveReward_SkipLevel();
    }

    void GiveReward_SkipLevel_LS()
    {
        FindObjectOfType<VideoAd_For_LevelSkip_LevelSelection>().GiveReward_SkipLevel();
    }

    void GiveReward_RandomOffer()
    {
        FindObjectOfType<RandomOffer>().GiveReward_RandomOffer();
    }

    void ReauestRewardedVideoNow_Overall()
    {
        FailTry_Overall = false;
        RequestRewardBasedVideo_Overall();
    }

    public void Show_AdMobRewardedVideo_Overall(string Reward_Type)
    {
        // RewardType is stored before showing, because the completion callback reads it later to
        // choose the reward.
        RewardType = Reward_Type;

        if (EnableLogs && T)
        {
            T.text += "Showing rewarded ad for : " + Reward_Type + "\n";
        }

        // Only on Android is a real ad shown. On other platforms, the editor included, the reward
        // is granted at once with no ad.
        if (Application.platform == RuntimePlatform.Android)
        {
            // If no ad is loaded, nothing is shown and no reward is given; the caller gets no
            // signal either way.
            if (rewardBasedVideo_Overall != null && rewardBasedVideo_Overall.IsLoaded())
            {
                rewardBasedVideo_Overall.Show();
            }
        }
        //The below code is useful when you want to check on editor that your reward will be given or not
        else
        {
            string sender = string.Empty;
            Reward reward = new Reward();
            AdMobRewarded_OnVideoComplete_Overall(sender, reward);
        }
    }

    public void RequestRewardBasedVideo_2_Shots()
    {
        if (isRewardedVideoRequested_2_Shots == false)
        {
            if (EnableLogs && T)
            {
                T.text += "Requesting rewarded video : 2_Shots\n";
            }

            isRewardedVideoRequested_2_Shots = true;
            rewardBasedVideo_2_Shots = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo_2_Shots.LoadAd(request, ID_Rewarded_2_Shots);

            if (!rewardBasedEventHandlersSet_2_Shots)
            {
                rewardBasedEventHandlersSet_2_Shots = true;

                // Called when an ad request has successfully loaded.
                rewardBasedVideo_2_Shots.OnAdLoaded += AdMobRewarded_OnVideoLoaded_2_Shots;
                // Called when an ad request failed to load.
                rewardBasedVideo_2_Shots.OnAdFailedToLoad += AdMobRewarded_OnVideoFailedToLoad_2_Shots;
                // Called when an ad is shown.
                rewardBasedVideo_2_Shots.OnAdOpening += AdMobRewarded_OnVideoOpen_2_Shots;
                // Called when the ad starts to play.
                rewardBasedVideo_2_Shots.OnAdStarted += AdMobRewarded_OnVideoStarted_2_Shots;
                // Called when the user should be rewarded for watching a video.
                rewardBasedVideo_2_Shots.OnAdRewarded += AdMobRewarded_OnVideoComplete_2_Shots;
                // Called when the ad is closed.
                rewardBasedVideo_2_Shots.OnAdClosed += AdMobRewarded_OnVideoClosed_2_Shots;
                // Called when the ad click caused the user to leave the application.
                rewardBasedVideo_2_Shots.OnAdLeavingApplication += AdMobRewarded_OnLeaveGame_2_Shots;
            }
        }
    }

    public void AdMobRewarded_OnVideoFailedToLoad_2_Shots(object sender, AdFailedToLoadEventArgs args)
    {
        if (EnableLogs && T)
        {
            T.text += "Rewarded video failed to load  : 2_Shots " + args.Message + "\n";
        }

        isRewardedVideoRequested_2_Shots = false;
        rewardBasedVideo_2_Shots = null;

        if (FailTry_2_Shots == false)
        {
            FailTry_2_Shots = true;
            Invoke("ReauestRewardedVideoNow_2_Shots", 2f);
        }
    }

    public void AdMobRewarded_OnVideoLoaded_2_Shots(object sender, System.EventArgs args)
    {
        if (EnableLogs && T)
        {
            T.text += "Rewarded video loaded : 2_Shots\n";
        }
    }

    public void AdMobRewarded_OnVideoOpen_2_Shots(object sender, System.EventArgs args)
    {

    }

    public void AdMobRewarded_OnVideoStarted_2_Shots(object sender, System.EventArgs args)
    {

    }

    public void AdMobRewarded_OnVideoClosed_2_Shots(object sender, EventArgs args)
    {
        rewardBasedVideo_2_Shots = null;
        isRewardedVideoRequested_2_Shots = false;
        Invoke("ReauestRewardedVideoNow_2_Shots", 1f);
    }

    public void AdMobRewarded_OnLeaveGame_2_Shots(object sender, System.EventArgs args)
    {

    }

    public void AdMobRewarded_OnVideoComplete_2_Shots(object sender, Reward args)
    {
        if (EnableLogs && T)
        {
            T.text += "Rewarded video completed : Game Continue\n";
        }

        // Only "Shots" and "ExtraTime" are handled on this slot. Any other value completes without
        // a reward.
        if (RewardType == "Shots")
        {
            if (EnableLogs && T)
            {
                T.text += "Reward will be given : 2 Shots\n";
            }

            Invoke("GiveReward_ExtraShots", 0.3f);
        }
        else if (RewardType == "ExtraTime")
        {
            if (EnableLogs && T)
            {
                T.text += "Reward will be given : Extra time\n";
            }

            Invoke("GiveReward_ExtraTime", 0.3f);
        }

        rewardBasedVideo_2_Shots = null;
        isRewardedVideoRequested_2_Shots = false;
        Invoke("ReauestRewardedVideoNow_2_Shots", 1f);
    }

    void GiveReward_ExtraShots()
    {
        FindObjectOfType<VideoAd_For_ExtraShots>().GiveReward_ExtraShots();
    }

    void GiveReward_ExtraTime()
    {
        FindObjectOfType<VideoAd_For_ExtraTime>().GiveReward_ExtraTime();
    }

    void ReauestRewardedVideoNow_2_Shots()
    {
        FailTry_2_Shots = false;
        RequestRewardBasedVideo_2_Shots();
    }

    public void Show_AdMobRewardedVideo_2_Shots(string Reward_Type)
    {
        RewardType = Reward_Type;

        if (EnableLogs && T)
        {
            T.text += "Showing rewarded ad for : " + Reward_Type + "\n";
        }

        // Unlike the Overall slot, this shows on every platform. Where no ad loads, no reward is
        // ever given.
        if (rewardBasedVideo_2_Shots != null && rewardBasedVideo_2_Shots.IsLoaded())
        {
            rewardBasedVideo_2_Shots.Show();
        }
    }
}
