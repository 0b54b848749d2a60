/*
 * Exercises the reward and offer flows: rewarded videos for level skips, random offers, extra
 * credits and the daily bonus, coin-bought extra shots, the daily reward calendar, paid offer
 * carousels, seasonal offers, quiet sign-in and achievement reports. The constructor resets the
 * static flags these classes keep and sets up the persistent loading and Ad_Rewarded managers;
 * WaitForVideos waits on Ad_Rewarded's Overall video. Results are read from PlayerPrefs, object
 * activity, and the progress and steps that PlayGamesStandIn records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RewardsTests
{
    readonly Loading_Manager LM;

    public RewardsTests()
    {
        Engine.Reset();
        // Static fields outlive a test instance, so the daily-reward request, the random-offer
        // toggle and the store defaults are reset each time.
        DailyRewardManager.isRequested = false;
        RandomOffer.ShowOffer = false;
        StoreManager.DefaultSection = null;
        StoreManager.DefaultCategory = null;
        Engine.RegisterResource("BestRecord", new GameObject("BestRecord"));

        // The splash scene's persistent managers: loading and rewarded videos.
        LM = Scene.Managers(m =>
        {
            m.AddComponent<Ad_Rewarded>();
            Object.DontDestroyOnLoad(m);
        });
    }

    // The Overall video is asked for 2 s after Ad_Rewarded starts and loads a frame later.
    static void WaitForVideos()
    {
        // 2.1 s covers the 2 s request delay plus the loading frame.
        Engine.Run(2.1f);
        Assert.True(Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded());
    }

    static AchievementManager SignedInAchievements()
    {
        AchievementManager AM = new GameObject("AchievementManager").AddComponent<AchievementManager>();
        Scene.AchievementIds(AM);
        Scene.SignIn();
        return AM;
    }

    // The menu's daily reward popup with five day buttons; the camera carries the translations.
    static DailyRewardManager BuildDailyReward()
    {
        Scene.Translations();
        return Scene.Build<DailyRewardManager>(d =>
        {
            d.RewardButtons = Enumerable.Range(0, 5).Select(i =>
            {
                DailyRewardButton b = new GameObject("Day" + i).AddComponent<DailyRewardButton>();
                b.DRM = d;
                Engine.Fill(b);
                // Only the last of the five buttons, index 4, is the fifth day.
                b.is5thDay = i == 4;
                return b;
            }).ToList();
            d.AH = new GameObject("AH").AddComponent<AchievementHolder>();
        });
    }

    [Fact]
    public void LevelSkipByVideo_MovesToTheNextLevel()
    {
        // The test expects build index 3 to be active once this load has run.
        LM.Load_Level(2, 0.1f, true, true);
        WaitForVideos();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        UI_Manager UM = Scene.UI();
        // With level 4 selected and 4 played, the skip raises both to 5 and counts one skip. The
        // scene is reloaded at the same build index, so this UI_Manager is destroyed, and Unity's
        // bool conversion reports a destroyed object as false.
        UM.Selected_Level = 4;
        UM.LevelsPlayedTotal = 4;
        VideoAd_For_LevelSkip video = Scene.Build<VideoAd_For_LevelSkip>(v => v.UM = UM);

        video.ShowVideoAd();
        Engine.Run(1f);

        Assert.Equal(5, PlayerPrefs.GetInt("Levels_Played", 0));
        Assert.Equal(5, PlayerPrefs.GetInt("Selected_Level", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalSkipsByVideo", 0));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(UM);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelSelectSkipByVideo_UnlocksTheNextLevel()
    {
        WaitForVideos();
        // Two levels played becomes three after the video.
        PlayerPrefs.SetInt("Levels_Played", 2);
        VideoAd_For_LevelSkip_LevelSelection video = Scene.Build<VideoAd_For_LevelSkip_LevelSelection>();

        video.ShowVideoAd();
        Engine.Run(0.5f);

        Assert.Equal(3, PlayerPrefs.GetInt("Levels_Played", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RandomOfferByVideo_ShowsOnEverySecondVisit_AndGrantsItsReward()
    {
        WaitForVideos();
        PlayerPrefs.SetInt("Credits", 10);
        PlayerPrefs.SetInt("RandomOfferIndex", 0);
        Action<RandomOffer> offers = o =>
        {
            o.OfferNames = new List<string> { "Coins_140", "Coins_150", "Laser" };
            o.OfferPopups = o.OfferNames.Select(n => new GameObject(n)).ToList();
            o.OfferMessage = o.OfferNames.Select(n => new GameObject(n + "_Done")).ToList();
            o.OfferPopups.Concat(o.OfferMessage).ToList().ForEach(p => p.SetActive(false));
        };

        // The first visit shows no popup.
        RandomOffer first = Scene.Build(offers);
        Engine.Step();
        Assert.DoesNotContain(first.OfferPopups, p => p.activeSelf);
        Object.Destroy(first.gameObject);

        // Starting from index 0, the second visit shows offer 1, Coins_150. The video adds 150 to
        // the 10 credits, making 160, shows that offer's done message and clears ShowOffer.
        RandomOffer RO = Scene.Build(offers);
        Engine.Step();
        Assert.Equal(1, RO.CurrenetOffer);
        Assert.True(RO.OfferPopups[1].activeSelf);

        RO.ShowVideoForOffer();
        Engine.Run(0.5f);

        Assert.Equal(160, PlayerPrefs.GetInt("Credits", 0));
        Assert.True(RO.OfferMessage[1].activeSelf);
        Assert.False(RandomOffer.ShowOffer);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ExtraCreditsVideo_ButtonLightsOnceTheVideoLoads_TheVideoGivesTheCredits_AndTheFreeBadgeStaysOff()
    {
        GameObject button = new GameObject("ButtonFreeCoins");
        CanvasGroup CG = button.AddComponent<CanvasGroup>();
        // Check_RewardedVideo keeps the button dim until the Overall video loads.
        button.AddComponent<Check_RewardedVideo>();
        VideoAd_For_ExtraCredits video = Scene.Build<VideoAd_For_ExtraCredits>(v => v.RewardCredits = 50);
        Engine.Step();
        Assert.False(CG.interactable);

        WaitForVideos();
        Engine.Step();
        Assert.True(CG.interactable);
        video.ShowVideoAd();
        Engine.Run(0.5f);

        // Credits start unset here, so the 50 reward leaves exactly 50.
        Assert.Equal(50, PlayerPrefs.GetInt("Credits", 0));

        // Its FREE badge, once clicked, stays hidden on later visits.
        Scene.Build<FREE_Button_Visibility>(f => f.buttonID = "FreeCoins").OnClickMe();
        // A new badge with the same buttonID picks up the earlier click and starts hidden.
        FREE_Button_Visibility free = Scene.Build<FREE_Button_Visibility>(f => f.buttonID = "FreeCoins");
        Assert.False(free.Obj.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ExtraShotsForCoins_TooFewCoins_DimsTheButtonAndGivesNothing()
    {
        // 40 credits against a cost of 50: the buy is refused, the button dims and shots stay at
        // 1.
        PlayerPrefs.SetInt("Credits", 40);
        UI_Manager UM = Scene.UI();
        UM.Shots_Left = 1;
        ExtraShotsButton ESB = Scene.Build<ExtraShotsButton>(e => { e.Cost = 50; e.RewardShots = 2; e.UM = UM; });
        Engine.Step();

        ESB.OnBuyExtraShots();
        Assert.False(ESB.CG.interactable);
        Assert.Equal(1, UM.Shots_Left);

        PlayerPrefs.SetInt("Credits", 60);
        // Within 0.6 s the button sees 60 credits and comes back. Buying then gives 1 + 2 = 3
        // shots and leaves 60 - 50 = 10 credits. The popup closes and the button dims again,
        // because 10 is below 50.
        Engine.Run(0.6f);
        Assert.True(ESB.CG.interactable);
        ESB.OnBuyExtraShots();
        Assert.Equal(3, UM.Shots_Left);
        Assert.Equal(10, PlayerPrefs.GetInt("Credits", 0));
        Assert.False(ESB.Popup.activeSelf);
        Assert.False(ESB.CG.interactable);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DailyReward_FirstDay_IsCollectedOnce()
    {
        AchievementManager AM = SignedInAchievements();
        DailyRewardManager DRM = BuildDailyReward();
        Scene.Build<UpdatePopup>(u => u.DRM = DRM);
        Engine.Step();
        Assert.True(DRM.CollectPanel.activeSelf);
        Assert.False(DRM.ButtonBack.activeSelf);
        // The update popup hands over: the due reward opens by itself, once a run.
        Assert.True(DRM.DailyRewardPoup.activeSelf);
        DRM.DailyRewardPoup.SetActive(false);
        DRM.CheckFurther();
        Assert.False(DRM.DailyRewardPoup.activeSelf);
        // Day rewards are 50, 100, 150, 200 and 200; day 1 reads UNLOCKED and day 2 is still
        // locked.
        Assert.Equal(new[] { 50, 100, 150, 200, 200 }, DRM.RewardButtons.Select(b => b.RewardValue));
        Assert.Equal("UNLOCKED", DRM.RewardButtons[0].TCollected.text);
        Assert.True(DRM.RewardButtons[1].Lock.activeSelf);

        // Collecting day 1 without the video gives 50 credits, counts one reward and stores
        // today's day of the month. The DailyRewards achievement is not reported.
        DRM.CollectDailyReward(false);
        Assert.Equal(50, PlayerPrefs.GetInt("Credits", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("CollectedRewards", 0));
        Assert.Equal(DateTime.Today.Day, PlayerPrefs.GetInt("RewardDay", 0));
        Assert.False(DRM.CollectPanel.activeSelf);
        Assert.False(PlayGamesStandIn.ReportedProgress.ContainsKey("DailyRewards"));

        // Opened again the same day: nothing is due.
        Object.Destroy(DRM.gameObject);
        Engine.Step();
        // A popup rebuilt on the same day finds the reward collected, hides the collect panel and
        // shows the back button.
        DRM = BuildDailyReward();
        Engine.Step();
        Assert.False(DRM.CollectPanel.activeSelf);
        Assert.True(DRM.ButtonBack.activeSelf);
        Assert.Equal("COLLECTED", DRM.RewardButtons[0].TCollected.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DailyReward_FifthDayDoubledByVideo_GivesDoubleCoinsALaser_AndTheAchievement()
    {
        AchievementManager AM = SignedInAchievements();
        WaitForVideos();
        // Four days are collected, so the fifth day's 200 is due.
        PlayerPrefs.SetInt("CollectedRewards", 4);
        DailyRewardManager DRM = BuildDailyReward();
        DRM.CA = null;
        VideoAd_For_DailyBonus video = Scene.Build<VideoAd_For_DailyBonus>(v => { v.DRM = DRM; v.AH = DRM.AH; });
        Engine.Step();
        Assert.Equal(200, DRM.RewardToGive);

        // The video doubles 200 to 400 and adds one laser. The fifth collection reports
        // DailyRewards at 100 and increments RewardVodep_3 by one.
        video.ShowVideoAd();
        Engine.Run(0.5f);

        Assert.Equal(400, PlayerPrefs.GetInt("Credits", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLasers", 0));
        Assert.Equal(5, PlayerPrefs.GetInt("CollectedRewards", 0));
        Assert.Equal(100.0, PlayGamesStandIn.ReportedProgress["DailyRewards"]);
        Assert.Equal(1, PlayGamesStandIn.IncrementedSteps["RewardVodep_3"]);
        Assert.Empty(Engine.Errors);
    }

    static RandomOffers BuildOfferCarousel(params string[] keys)
    {
        // Each key names the offer's object and its PlayerPrefsString; only HalloweenGolfBalls is
        // built inactive.
        return Scene.Build<RandomOffers>(r => r.Offers = keys.Select(k => new RandomOffers.OfferDetails
        {
            OfferObj = new GameObject(k),
            isActive = k != "HalloweenGolfBalls",
            PlayerPrefsString = k,
            T_Cost = new GameObject(k + "_Cost").AddComponent<Text>()
        }).ToArray());
    }

    [Fact]
    public void PaidOfferCarousel_ShowsTheNextUnboughtActiveOfferEachTime_AndHidesWhenAllAreBought()
    {
        // Purchase_No_Ads set to 1 marks offer 1 as bought, and offer 2 is the inactive Halloween
        // one.
        PlayerPrefs.SetInt("Purchase_No_Ads", 1);
        Unity_IAP.isPriceListed = true;
        Unity_IAP.Cost_AnimalBalls = "2,99 €";
        RandomOffers RO = BuildOfferCarousel("ChristmasBalls", "Purchase_No_Ads", "HalloweenGolfBalls", "AnimalGolfBalls");
        Assert.True(RO.Offers[0].OfferObj.activeSelf);

        // Re-enabling the object picks the offer again. From offer 0 it skips bought offer 1 and
        // inactive offer 2 to land on 3, stores 3 as CurrentOfferNew and shows the AnimalBalls
        // price.
        RO.gameObject.SetActive(false);
        RO.gameObject.SetActive(true);
        Assert.Equal(3, RO.CurrentOffer);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentOfferNew", -1));
        Assert.True(RO.Offers[3].OfferObj.activeSelf);
        Assert.False(RO.Offers[0].OfferObj.activeSelf);
        Assert.Equal("2,99 €", RO.Offers[3].T_Cost.text);

        PlayerPrefs.SetInt("AnimalGolfBalls", 1);
        // With offer 3 bought too, the next pick wraps back to offer 0.
        RO.gameObject.SetActive(false);
        RO.gameObject.SetActive(true);
        Assert.Equal(0, RO.CurrentOffer);

        PlayerPrefs.SetInt("ChristmasBalls", 1);
        PlayerPrefs.SetInt("HalloweenGolfBalls", 1);
        // Every offer's key is now set to 1, so the purchase handler hides the whole carousel.
        RO.OnOfferPurchased_RemoveAds();
        Assert.False(RO.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidOffer_NoInternet_ShowsTheNoConnectionPopup_AndBuysNothing()
    {
        new GameObject("Unity_IAP").AddComponent<Unity_IAP>();
        RandomOffers RO = BuildOfferCarousel("AnimalGolfBalls");
        RO.PopupNoConnection.SetActive(false);
        Engine.Run(0.1f);
        BillingStandIn.PayNextPurchase();

        // Even with the next purchase set to pay, the overlay shows first and then gives way to
        // the no-connection popup, and the flag stays 0.
        RO.OnPurchase_Offer_2();
        Assert.True(RO.Overlay.activeSelf);
        Engine.Run(0.1f);

        Assert.False(RO.Overlay.activeSelf);
        Assert.True(RO.PopupNoConnection.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AnimalGolfBalls", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidOfferBought_OpensTheStoreOnItsBalls()
    {
        Unity_IAP iap = new GameObject("Unity_IAP").AddComponent<Unity_IAP>();
        BuildOfferCarousel("AnimalGolfBalls");
        Engine.Run(0.1f);

        // What the offer button runs once the connection check passes.
        BillingStandIn.PayNextPurchase();
        // The purchase sets the AnimalGolfBalls flag and loads build index 2. It also sets the
        // store's GolfBalls section and Animals category, which the constructor had reset to null.
        iap.BuyAnimalBalls();
        Engine.Run(0.2f);

        Assert.Equal(1, PlayerPrefs.GetInt("AnimalGolfBalls", 0));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(StoreManager.ShowDefaultSection.GolfBalls, StoreManager.DefaultSection);
        Assert.Equal(StoreManager.ShowDefaultCategory.Animals, StoreManager.DefaultCategory);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SeasonalOffers_PastTheirDates_StayHidden()
    {
        // With three levels played, the everyday, happy-hours and Halloween offers all stay
        // hidden. The happy-hours panel still switches from section 1 to section 2.
        PlayerPrefs.SetInt("Levels_Played", 3);
        EveryDayOffers EDO = Scene.Build<EveryDayOffers>();
        HappyHoursManager HHM = Scene.Build<HappyHoursManager>();
        SpecialHalloweenOffer SHO = Scene.Build<SpecialHalloweenOffer>();
        SHO.Popup.SetActive(false);
        Engine.Step();

        Assert.False(EDO.ButtonOffer.activeSelf);
        Assert.False(EDO.isActive);
        Assert.False(HHM.ButtonOffer.activeSelf);
        Assert.True(HHM.Section1.activeSelf);
        HHM.OnChangeSection();
        Assert.True(HHM.Section2.activeSelf);
        Assert.False(HHM.Section1.activeSelf);
        Assert.False(SHO.Popup.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void QuietSignInAtStart_RefusedForgetsTheLogin_AllowedRestoresTheName()
    {
        // A saved login with sign-in refused: after two frames the IsLoggedIn key is deleted and
        // the sign-in popup stays hidden.
        PlayerPrefs.SetInt("IsLoggedIn", 1);
        GPGS_Manager GM = Engine.Fill(new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>());
        GM.PopupGPGS.SetActive(false);
        Engine.Step();
        Engine.Step();
        Assert.False(PlayerPrefs.HasKey("IsLoggedIn"));
        Assert.False(GM.PopupGPGS.activeSelf);

        Object.Destroy(GM.gameObject);
        Engine.Step();
        // With sign-in allowed, the new manager takes the player name given to AllowSignIn and
        // keeps IsLoggedIn at 1.
        PlayerPrefs.SetInt("IsLoggedIn", 1);
        PlayGamesStandIn.AllowSignIn("Ada");
        GM = Engine.Fill(new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>());
        GM.PopupGPGS.SetActive(false);
        Engine.Step();
        Engine.Step();
        Assert.Equal("Ada", GM.PlayerName);
        Assert.Equal(1, PlayerPrefs.GetInt("IsLoggedIn", 0));
        Assert.False(GM.PopupGPGS.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ArcadeWinAchievements_ReportEveryTierReachedByTheLevelsPlayed()
    {
        AchievementManager AM = SignedInAchievements();
        // 30 levels reaches the 1st, 10 and 25 entries. Ordinal sorting puts ArcadeWin_10 before
        // ArcadeWin_1st because '0' comes before 's'.
        PlayerPrefs.SetInt("Levels_Played", 30);

        AM.SubmitAchievement_ArcadeWin_Progress();

        Assert.Equal(new[] { "ArcadeWin_10", "ArcadeWin_1st", "ArcadeWin_25" },
            PlayGamesStandIn.ReportedProgress.Keys.Where(k => k.StartsWith("ArcadeWin")).OrderBy(k => k, StringComparer.Ordinal));
        Assert.Empty(Engine.Errors);
    }
}
