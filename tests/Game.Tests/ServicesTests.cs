/*
 * Runs the rewarded-video and Play Games achievement code frame by frame through Engine. Each test
 * builds bare objects, advances time with Engine.Step or Engine.Run, then checks the visible state
 * and that Engine.Errors stayed empty. The constructor calls Engine.Reset so each test starts from
 * a fresh world. The two helpers build the rewarded-ad objects and the extra-shots button that the
 * first two tests share.
 */
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    public ServicesTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Only the Ad_Rewarded is returned; the Ad_Request_Rewarded sits on its own object, and no
    /// test reads it directly.
    /// </summary>
    static Ad_Rewarded MakeRewardedAds()
    {
        Ad_Rewarded AR = new GameObject("Ads").AddComponent<Ad_Rewarded>();
        new GameObject("Ad_Request").AddComponent<Ad_Request_Rewarded>();
        return AR;
    }

    /// <summary>
    /// The CanvasGroup is how the tests see whether the extra-shots video is on offer: interactable
    /// for a loaded video, dimmed otherwise.
    /// </summary>
    static Check_RewardedVideo MakeExtraShotsButton()
    {
        GameObject Button = new GameObject("Button_ExtraShots");
        Button.AddComponent<CanvasGroup>();
        Check_RewardedVideo CRV = Button.AddComponent<Check_RewardedVideo>();
        CRV.RewardedType = Ad_Rewarded.Rewarded_Type.Extra_Shots;
        return CRV;
    }

    [Fact]
    public void RewardedVideo_ForExtraShots_AddsTheShots()
    {
        // Registered under this name before any object starts, so that a load of BestRecord during
        // the reward finds an object.
        Engine.RegisterResource("BestRecord", new GameObject("BestRecord"));
        Ad_Rewarded AR = MakeRewardedAds();
        CanvasGroup Button = MakeExtraShotsButton().GetComponent<CanvasGroup>();
        UI_Manager UM = Scene.Inactive<UI_Manager>();
        UM.Shots_Left = 1;
        VideoAd_For_ExtraShots Video = new GameObject("Popup_ExtraShots").AddComponent<VideoAd_For_ExtraShots>();
        Video.UM = UM;
        Video.ParticlePos = Video.transform;

        // Three frames let the objects start and the first video load; the video must be loaded
        // and the button lit before it is shown.
        Engine.Step();
        Engine.Step();
        Engine.Step();
        Assert.True(AR.rewardBasedVideo_2_Shots.IsLoaded());
        Assert.True(Button.interactable);

        // Hidden before the video is shown and turned back on a frame later, while playback is
        // still going.
        Button.gameObject.SetActive(false);
        Video.ShowVideoAd();
        Engine.Step();
        // Shown again while its video still plays, the button is dimmed until the next one loads.
        Button.gameObject.SetActive(true);
        Engine.Step();
        Assert.False(Button.interactable);
        Engine.Run(1.5f);

        // Shots_Left goes from 1 to 4, so the extra-shots reward adds three; the 1.5 seconds cover
        // playback and the next load, which lights the button again.
        Assert.Equal(4, UM.Shots_Left);
        Assert.True(Button.interactable);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RewardedVideo_FailingToLoad_LeavesTheButtonDimmed_AndRetriesUntilItLoads()
    {
        // With loads failing, two frames are enough for the request to be dropped: no video, no
        // pending request, and a button that is off and at alpha 0.3.
        AdsStandIn.LoadFails = true;
        Ad_Rewarded AR = MakeRewardedAds();
        CanvasGroup Button = MakeExtraShotsButton().GetComponent<CanvasGroup>();

        Engine.Step();
        Engine.Step();

        Assert.Null(AR.rewardBasedVideo_2_Shots);
        Assert.False(AR.isRewardedVideoRequested_2_Shots);
        Assert.False(Button.interactable);
        Assert.Equal(0.3f, Button.alpha);

        // Still nothing after 2.5 seconds of failures; once loads succeed, a later retry loads the
        // video within 3 seconds and lights the button with no press.
        Engine.Run(2.5f);
        Assert.Null(AR.rewardBasedVideo_2_Shots);
        AdsStandIn.LoadFails = false;
        Engine.Run(3f);

        Assert.True(AR.rewardBasedVideo_2_Shots.IsLoaded());
        Assert.True(Button.interactable);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Achievement_SignedOut_IsNotReported_SignedIn_IsReported()
    {
        // The achievement IDs are set by hand, and the reports below are keyed by these same
        // strings.
        GPGS_Manager GM = new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>();
        AchievementManager AM = new GameObject("AchievementManager").AddComponent<AchievementManager>();
        AM.ID_FirstOpen_Game = "achievement_first_open";
        AM.ID_RewardVodep_3 = "achievement_videos_3";
        AM.ID_RewardVodep_25 = "achievement_videos_25";
        Engine.Step();

        // Submitted before any sign-in, neither the full report nor the increments reach Play
        // Games.
        AM.SubmitAchievement_FirstOpen_Game();
        AM.SubmitAchievement_RewardVideos_Incremental();
        Engine.Step();
        Assert.Empty(PlayGamesStandIn.ReportedProgress);
        Assert.Empty(PlayGamesStandIn.IncrementedSteps);

        // After sign-in the same two calls report first-open at 100 and step both video
        // achievements by one, so one incremental call counts toward both the 3 and the 25.
        PlayGamesStandIn.AllowSignIn("Ada");
        GM.LoginManually();
        Engine.Step();
        AM.SubmitAchievement_FirstOpen_Game();
        AM.SubmitAchievement_RewardVideos_Incremental();
        Engine.Step();

        Assert.Equal(100.0, PlayGamesStandIn.ReportedProgress["achievement_first_open"]);
        Assert.Equal(1, PlayGamesStandIn.IncrementedSteps["achievement_videos_3"]);
        Assert.Equal(1, PlayGamesStandIn.IncrementedSteps["achievement_videos_25"]);
        Assert.Empty(Engine.Errors);
    }
}
