/*
 * Plays level scenes through their UI handlers on the test Engine. It covers time trial limits,
 * extra-time and continue videos, best times, pause and resume, restart, next level, exits with
 * the interstitial cadence, bonus levels with pickups, the bonus cooldown timer and match coins.
 * The constructor resets the engine, clears the bonus flag and builds the translations and
 * managers. Each test then makes its own UI_Manager through MakeUI or Level; these write the
 * PlayerPrefs the UI reads before building it and run its first frames. Interstitial asks are
 * counted from the text held in AI.T.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayModesTests
{
    readonly Loading_Manager LM;
    readonly Ad_Interstitial AI;

    public PlayModesTests()
    {
        Engine.Reset();
        Main_Menu_UI.isBonusLevel = false;

        // Camera.main with the translations DynamicTranslation reads, and the splash managers.
        Scene.Translations();
        LM = Scene.AdManagers(out AI);
        Engine.RegisterResource("BestRecord", new GameObject("BestRecord"));
    }

    // A level scene's UI_Manager with its input, ball and achievement holder; controls chosen.
    static UI_Manager MakeUI(int gameMode)
    {
        // GameMode is written before LevelUI builds the UI, so its first frame already runs in
        // that mode.
        PlayerPrefs.SetInt("GameMode", gameMode);
        PlayerPrefs.SetInt("FirstControls", 1);
        UI_Manager UM = Scene.LevelUI();
        // A PhotonMultiplayerManager is added beside CM's object. The listed components are filled
        // by Engine.Fill, including the two under IC.
        UM.CM.PMM = UM.CM.gameObject.AddComponent<PhotonMultiplayerManager>();
        foreach (Component c in new Component[] { UM.RA, UM.IC, UM.AH, UM.PC })
            Engine.Fill(c);
        Engine.Fill(UM.IC.PJI);
        Engine.Fill(UM.IC.PSI);
        UM.AH.AM.gameObject.SetActive(false);
        UM.IC.BallR = UM.IC.Ball.gameObject.AddComponent<Rigidbody>();
        // The static Ball_Container.Ball points at the same ball the input code moves, which is
        // given a Rigidbody as BallR.
        Ball_Container.Ball = UM.IC.Ball.gameObject;
        return UM;
    }

    static UI_Manager Level(int gameMode, int level, float maxTime = 60, int maxHits = 5)
    {
        // Selected_Level and the LD limits are set before the 0.2 s run, so the first frames
        // compute time and shots from them.
        PlayerPrefs.SetInt("Selected_Level", level);
        UI_Manager UM = MakeUI(gameMode);
        UM.LD.Max_Time = maxTime;
        UM.LD.Max_Hits = maxHits;
        Engine.Run(0.2f);
        return UM;
    }

    void GoToLevelScene()
    {
        // Puts the test in build index 3, so the scene loads that follow start from a level scene
        // and destroy the UI built there.
        LM.Load_Level(2, 0.1f, true, true);
        Engine.Run(0.3f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    int InterstitialsAsked()
    {
        // Each ask adds one such line to the text, so the match count is the number of asks since
        // the constructor.
        return Regex.Matches(AI.T.text, "Show Interstitial called").Count;
    }

    static Ad_Rewarded RewardedAds()
    {
        Ad_Rewarded AR = new GameObject("Ads").AddComponent<Ad_Rewarded>();
        new GameObject("Ad_Request").AddComponent<Ad_Request_Rewarded>();
        // 2.1 s of frames let the rewarded ad objects finish their start-up before any video is
        // shown.
        Engine.Run(2.1f);
        return AR;
    }

    // ---- time trial ----

    [Fact]
    public void TimeTrial_TimeRunsOut_FailsTheLevel_ThenTheContinueVideoGives45Seconds()
    {
        RewardedAds();
        // A 1 s limit runs out within the 1.2 s below. That fails the level, makes the ball's body
        // kinematic and counts one arcade fail.
        UI_Manager UM = Level(1, 2, maxTime: 1);
        VideoAd_For_ContinueWith_Time video = new GameObject("Continue_Time").AddComponent<VideoAd_For_ContinueWith_Time>();
        video.UM = UM;
        video.ParticlePos = video.transform;
        Assert.True(UM.ButtonContinue_Time.activeSelf);
        Assert.False(UM.ButtonContinue_Shots.activeSelf);

        UM.StartTime = true;
        Engine.Run(1.2f);
        Assert.True(UM.Panel_Level_Failed.activeSelf);
        Assert.True(UM.IC.IsCompleted);
        Assert.True(UM.IC.BallR.isKinematic);
        Assert.Equal(1, UM.AH.AM.CounterArcadeFail);

        video.ShowVideoAd();
        // The continue sets 45 s and restarts the clock. After 0.4 s the time left lies in 44.5 to
        // 45, and one second later in 43.5 to 44.
        Engine.Run(0.4f);
        Assert.False(UM.Panel_Level_Failed.activeSelf);
        Assert.False(UM.IC.BallR.isKinematic);
        Assert.InRange(UM.T_Remaining, 44.5f, 45f);
        Engine.Run(1f);
        Assert.InRange(UM.T_Remaining, 43.5f, 44f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimeTrial_Finish_KeepsTheBestTime_OnlyWhenItIsFaster()
    {
        PlayerPrefs.SetInt("Levels_Played", 5);
        UI_Manager first = Level(1, 2);
        // Elapsed time is set directly rather than run. 30 s is the first finish on level 2, so it
        // becomes the best and IsBest_TimeTrial_2 is set.
        first.T_Elapsed = 30f;
        first.Open_Panel_Level_Completed(0);
        Engine.Run(0.4f);
        Assert.Equal(1, PlayerPrefs.GetInt("IsBest_TimeTrial_2"));
        // The first UI is destroyed and a frame run, so only the second one handles the next
        // finish.
        Object.Destroy(first.gameObject);
        Engine.Step();

        UI_Manager slower = Level(1, 2);
        slower.T_Elapsed = 41f;
        slower.Open_Panel_Level_Completed(0);
        Engine.Run(0.4f);
        // 41 s is slower than 30 s, so Best_Time_2 keeps 30 while the panel shows both times.
        Assert.Equal(30f, PlayerPrefs.GetFloat("Best_Time_2"));
        Assert.StartsWith("text 120 : 00 : 41", slower.T_Current.text);
        Assert.StartsWith("text 121 : 00 : 30", slower.T_Best.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimeTrial_ExtraTimeVideo_Adds45Seconds_ASecondTapBeforeTheNextLoadAddsNothing()
    {
        RewardedAds();
        // Levels above 5 get 40 s more than the track's limit.
        UI_Manager UM = Level(1, 6, maxTime: 20);
        // 20 s plus 40 s gives 60, hence the range just under 60.
        Assert.InRange(UM.T_Remaining, 59.9f, 60f);
        VideoAd_For_ExtraTime video = new GameObject("ExtraTime").AddComponent<VideoAd_For_ExtraTime>();
        video.UM = UM;
        video.ParticlePos = video.transform;
        UM.isAskedForTime = true;

        video.ShowVideoAd();
        // The second tap before any reload adds nothing: 60 + 45 = 105 rather than 150. Less up to
        // 0.5 s of running, that leaves 104.5 to 105. The video also starts the clock and clears
        // isAskedForTime.
        video.ShowVideoAd();
        Engine.Run(0.5f);
        Assert.InRange(UM.T_Remaining, 104.5f, 105f);
        Assert.True(UM.StartTime);
        Assert.False(UM.isAskedForTime);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimeTrial_GoldenBall_CountsElapsedTime_ButNeverRunsOut()
    {
        // With the golden ball, a 0.5 s limit passes without failing. Elapsed time keeps counting
        // to about 1 s while the time-left text shows dashes.
        UI_Manager UM = Level(1, 2, maxTime: 0.5f);
        UM.isGoldenBall = true;
        UM.StartTime = true;
        Engine.Run(1f);
        Assert.False(UM.Panel_Level_Failed.activeSelf);
        Assert.InRange(UM.T_Elapsed, 0.9f, 1.1f);
        Assert.Equal("-- : -- : --", UM.T_Time_Left.text);
        Assert.Empty(Engine.Errors);
    }

    // ---- pause, resume, restart, next level, main menu, store ----

    [Fact]
    public void Pause_StopsTheClock_Resume_RunsIt_Restart_ThenTheLoseCadenceAsksForAnAdAtItsTarget()
    {
        // FirstAdShown is already 1, so the first-ad rule does not hold back the interstitials
        // this test counts.
        PlayerPrefs.SetInt("FirstAdShown", 1);
        GoToLevelScene();
        UI_Manager UM = Level(1, 2);
        UM.StartTime = true;

        // Pause sets the time scale to 0, so 0.5 s of frames leave T_Remaining exactly unchanged.
        // Resume sets it back to 1, and the clock falls again.
        UM.On_Click_Pause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UM.Panel_Pause.activeSelf);
        Assert.False(UM.Panel_In_Game_UI.activeSelf);
        float left = UM.T_Remaining;
        Engine.Run(0.5f);
        Assert.Equal(left, UM.T_Remaining);

        UM.On_Click_Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UM.Panel_Pause.activeSelf);
        Assert.True(UM.Panel_In_Game_UI.activeSelf);
        Engine.Run(0.5f);
        Assert.True(UM.T_Remaining < left);

        // Restart from pause: a loss below the target, no ad, the level scene loads again.
        UM.On_Click_Pause();
        // Restart counts one loss and, being below the lose target, asks for no ad. The reload
        // destroys UM and leaves the time scale at 1.
        UM.On_Click_Restart();
        Assert.Equal(1, LM.CurrentTotalPlayLose);
        Assert.Equal(0, InterstitialsAsked());
        Engine.Run(0.7f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(UM);
        Assert.Equal(1f, Time.timeScale);

        // Main menu from the fail screen, at the lose target: an ad, both counters cleared.
        UM = Level(0, 2);
        LM.CurrentTotalPlayWin = 1;
        // One loss short of TotalPlayLose1. The fail-screen exit adds the loss that reaches it, so
        // an ad is asked, both counters go to 0 and the target moves on to TotalPlayLose2.
        LM.CurrentTotalPlayLose = LM.TotalPlayLose1 - 1;
        UM.ScreenType = UI_Manager.Screen_Type.LevelFail;
        UM.On_Click_Main_Menu();
        Assert.Equal(1, InterstitialsAsked());
        Assert.Equal(0, LM.CurrentTotalPlayWin + LM.CurrentTotalPlayLose);
        Assert.Equal(LM.TotalPlayLose2, LM.TargetTotalPlayLose);
        Engine.Run(0.7f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NextLevel_SavesTheNextLevelAndReloads_ButTheLastLevelGoesToTheMenu()
    {
        PlayerPrefs.SetInt("FirstAdShown", 1);
        GoToLevelScene();
        UI_Manager UM = Level(0, 4);
        UM.On_Click_Next_Level();
        Engine.Run(0.7f);
        // From level 4, Next Level saves 5 and reloads build index 3, destroying UM.
        Assert.Equal(5, PlayerPrefs.GetInt("Selected_Level"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(UM);

        // Play Time Trial on the level-finish screen reloads the level in time trial.
        UM = Level(0, 5);
        UM.On_Click_Restart_Play_TimeTrial();
        Engine.Run(0.7f);
        // The time trial button writes GameMode 1 before reloading the level.
        Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(UM);

        UM = Level(0, MaximumLevelManager.MaxTotalLevels);
        UM.On_Click_Next_Level();
        Engine.Run(0.7f);
        // At MaxTotalLevels there is no next level: Selected_Level stays there and the menu at
        // build index 1 loads.
        Assert.Equal(MaximumLevelManager.MaxTotalLevels, PlayerPrefs.GetInt("Selected_Level"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstAd_WaitsForFiveLevelsPlayed_ThenIsAskedOnce()
    {
        GoToLevelScene();
        // With four levels played the first ad is held back: no ask, FirstAdShown stays 0, and
        // leaving for the store counts no loss. At five the ad is asked once and FirstAdShown
        // becomes 1.
        PlayerPrefs.SetInt("Levels_Played", 4);
        UI_Manager UM = Level(0, 5);
        UM.On_Click_Store();
        Assert.Equal(0, InterstitialsAsked());
        Assert.Equal(0, PlayerPrefs.GetInt("FirstAdShown", 0));
        Assert.Equal(0, LM.CurrentTotalPlayLose);
        Engine.Run(0.7f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        GoToLevelScene();
        PlayerPrefs.SetInt("Levels_Played", 5);
        UM = Level(0, 5);
        UM.On_Click_Store();
        Assert.Equal(1, InterstitialsAsked());
        Assert.Equal(1, PlayerPrefs.GetInt("FirstAdShown", 0));
        Engine.Run(0.7f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Errors);
    }

    // ---- bonus level ----

    static BonusItem Item(Transform parent, BonusItemManager.Item_Types type, int value)
    {
        GameObject g = new GameObject("Item_" + type);
        // Pickups count only with the BonusElement tag; the untagged test removes it to show
        // nothing is paid. The SphereCollider is what OnTriggerEnter receives.
        g.tag = "BonusElement";
        g.transform.SetParent(parent, false);
        g.AddComponent<SphereCollider>();
        BonusItem b = g.AddComponent<BonusItem>();
        b.ItemType = type;
        b.myValue = value;
        b.T = g.AddComponent<Text>();
        b.CG = g.AddComponent<CanvasGroup>();
        return b;
    }

    // The bonus track prefab Track_Bonus_7: variation 0 holds one coin item, variation 1 holds
    // coins, a laser and shots.
    static void RegisterBonusTrack()
    {
        GameObject track = new GameObject("Track_Bonus_7");
        Level_Details LD = track.AddComponent<Level_Details>();
        // Four hits on this track, which the bonus level shows as its shots left.
        LD.Max_Hits = 4;
        track.AddComponent<Track_Data>().LD = LD;
        BonusVariations BV = track.AddComponent<BonusVariations>();
        BV.Variations = new GameObject[2];
        for (int v = 0; v < 2; v++)
        {
            GameObject variation = new GameObject("Variation_" + v);
            // Variations start inactive. FindObjectsOfType in the tests finds only the items of
            // the variation that gets switched on.
            variation.SetActive(false);
            variation.transform.SetParent(track.transform, false);
            BonusVariationItems items = variation.AddComponent<BonusVariationItems>();
            items.Items = v == 0
                ? new[] { Item(variation.transform, BonusItemManager.Item_Types.Coins, 10) }
                : new[] { Item(variation.transform, BonusItemManager.Item_Types.Coins, 50),
                          Item(variation.transform, BonusItemManager.Item_Types.Laser, 2),
                          Item(variation.transform, BonusItemManager.Item_Types.Shots, 3) };
            BV.Variations[v] = variation;
        }
        // Registered as a resource under the track's name, the name the bonus level loads for
        // track 7.
        Engine.RegisterResource("Track_Bonus_7", track);
    }

    // The level scene on a bonus level: UI_Manager, BonusManager and Enable_Track as the scene
    // joins them. Saved entry 1 is track 7 variation 1; entry 2 wraps round to variation 0.
    static UI_Manager BonusLevel(int saved, out BonusManager BM)
    {
        RegisterBonusTrack();
        Main_Menu_UI.isBonusLevel = true;
        // Entries are read from TotalBonus. Afterwards it holds 2 after entry 1 and 1 after entry
        // 2, as the two bonus tests check.
        PlayerPrefs.SetInt("TotalBonus", saved);
        BonusManager bm = Scene.Build<BonusManager>(b =>
        {
            b.BonusLevelNumbers = new[] { 7, 7 };
            b.BonusVariationNumbers = new[] { 0, 1 };
        });
        UI_Manager UM = null;
        // MakeUI runs inside Enable_Track's setup, so BonusManager and Enable_Track both hold UM
        // before their first frame. The 1.1 s run then lets the track spawn.
        Scene.Build<Enable_Track>(e =>
        {
            UM = MakeUI(0);
            bm.UM = UM;
            e.UM = UM;
            e.BM = bm;
        });
        BM = bm;
        Engine.Run(1.1f);
        return UM;
    }

    [Fact]
    public void BonusLevel_SpawnsTheSavedTrack_PickupsPayOut_AllCollectedFinishes()
    {
        UI_Manager UM = BonusLevel(1, out BonusManager BM);
        Assert.Equal(2, PlayerPrefs.GetInt("TotalBonus"));
        // Variation 1 gives Max_Hits 4 as shots, three collectables, 50 coins and CollectablePPs
        // 2, with the laser sprite on the bonus power-up icon.
        Assert.Equal(4, UM.Shots_Left);
        Assert.Equal(3, UM.TotalCollectables);
        Assert.Equal(50, UM.CollectableCoins);
        Assert.Equal(2, UM.CollectablePPs);
        Assert.Same(UM.S_Laser, UM.ImPowerUpBonus.sprite);

        GameObject ball = new GameObject("Ball");
        ball.AddComponent<BonusTriggerDetector>();
        // Each pickup is sent as a trigger to a ball with BonusTriggerDetector. 100 credits plus
        // 50 coins make 150, the laser adds 2 TotalLasers, and the shots item takes Shots_Left
        // from 4 to 7.
        PlayerPrefs.SetInt("Credits", 100);
        foreach (BonusItem b in Object.FindObjectsOfType<BonusItem>())
            ball.SendMessage("OnTriggerEnter", b.GetComponent<SphereCollider>());
        Engine.Run(0.4f);

        Assert.Equal(150, PlayerPrefs.GetInt("Credits"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalLasers"));
        Assert.Equal(7, UM.Shots_Left);
        Assert.True(BM.isCoins && BM.isLaser);
        Assert.True(UM.LevelFinish_Bonus.activeSelf);
        Assert.Equal("50 / 50", UM.T_CollectedCoins.text);
        Assert.Equal("2 / 2", UM.T_CollectedPPs.text);
        Assert.Equal("text 233 : 3 / 3", UM.UI_BonusLevel.text);

        // The laser count the power-up button reads.
        Powerup_Laser_Selection PLS = Scene.Build<Powerup_Laser_Selection>();
        Engine.Step();
        Assert.Equal("2", PLS.T_Counter.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BonusLevel_PastTheLastEntryWrapsRound_OutOfShotsShowsTheTotals_UntaggedPaysNothing()
    {
        UI_Manager UM = BonusLevel(2, out BonusManager BM);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalBonus"));
        BonusItem coin = Object.FindObjectsOfType<BonusItem>().Single();
        Assert.Equal(10, coin.myValue);
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<BonusTriggerDetector>();
        // With the tag removed, the trigger collects nothing.
        coin.gameObject.tag = "Untagged";
        ball.SendMessage("OnTriggerEnter", coin.GetComponent<SphereCollider>());
        Assert.Equal(0, UM.CollectedCollectables);

        // Failing a bonus level shows the bonus finish panel with 0 of 10 coins instead of the
        // fail panel, and counts no arcade fail.
        UM.Open_Panel_Level_Failed(1, true);
        Assert.True(UM.LevelFinish_Bonus.activeSelf);
        Assert.False(UM.Panel_Level_Failed.activeSelf);
        Assert.Equal("0 / 10", UM.T_CollectedCoins.text);
        Assert.Equal(0, UM.AH.AM.CounterArcadeFail);

        // Pausing a bonus level opens the bonus pause.
        UM.On_Click_Pause();
        Assert.True(UM.Pause_Bonus.activeSelf);
        Assert.False(UM.Panel_Pause.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BonusTimer_LockedUntilFourLevels_ThenOpen_ThenCoolsDownAfterABonusStarts()
    {
        // A device that writes decimals with a comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        PlayerPrefs.SetInt("Levels_Played", 3);
        BonusTimer BT = Scene.Build<BonusTimer>(b => b.WaitingMinutes = 30);
        Main_Menu_UI MMU = Scene.Build<Main_Menu_UI>(m => m.BT = BT);
        // With three levels played the bonus stays locked, and a click neither starts it nor
        // writes NextBonus.
        Engine.Step();
        Assert.False(BT.IsBonusActive);
        Assert.True(BT.IconLock.activeSelf);
        Assert.Equal("-", BT.T_BonusLevel.text);

        // The locked button stays clickable, and the click does nothing.
        MMU.OnClick_BonusLevel();
        Assert.False(Main_Menu_UI.isBonusLevel);
        Assert.False(PlayerPrefs.HasKey("NextBonus"));

        PlayerPrefs.SetInt("Levels_Played", 4);
        // After Levels_Played reaches 4, a focus event and one frame open the bonus.
        Engine.Focus(true);
        Engine.Step();
        Assert.True(BT.IsBonusActive);
        Assert.Equal("text 237", BT.T_BonusLevel.text);

        // The menu's bonus button starts the level and the cooldown.
        MMU.OnClick_BonusLevel();
        Engine.Step();
        Assert.True(Main_Menu_UI.isBonusLevel);
        Assert.False(BT.IsBonusActive);
        Assert.False(BT.ButtonBonusLevel.interactable);
        Assert.True(BT.TimerObj.activeSelf);
        // WaitingMinutes 30 starts a cooldown whose remaining whole minutes read 29 once a frame
        // has passed.
        Assert.Equal(29, BT.Remaining_Minutes);
        Engine.Run(0.7f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // Back in the menu, the cooldown counts down to its end and the bonus opens.
        BT = Scene.Build<BonusTimer>(b => b.WaitingMinutes = 30);
        Engine.Step();
        Assert.Equal(29, BT.Remaining_Minutes);
        Engine.Run(1801f, 1f);
        Assert.True(BT.IsBonusActive);
        Assert.Equal(0, BT.Remaining_Hours);
        CultureInfo.CurrentCulture = culture;
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MatchCoins_PickedUpByTheBall_AddToTheMatchBonus_FirstIsWorth15()
    {
        PhotonMultiplayerManager PMM = Scene.Build<PhotonMultiplayerManager>(p =>
        {
            p.gameObject.AddComponent<PhotonPingCalculator>().enabled = false;
            p.gameObject.AddComponent<PhotonView>();
            // The manager and its ping calculator are disabled; only its UM is pointed at the
            // level's UI_Manager below.
            p.enabled = false;
        });
        UI_Manager UM = Level(0, 2);
        // Two slots: on the first frame each MultiplayerCoinCollect puts its object at its ID, as
        // the coins[1] check shows.
        UM.CurrentCollectibles = new GameObject[2];
        Engine.Fill(UM.TA_Coins);
        PMM.UM = UM;
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<BonusTriggerDetector>();
        MultiplayerCoinCollect[] coins = new[] { 0, 1 }.Select(id => Scene.Build<MultiplayerCoinCollect>(c =>
        {
            c.tag = "MultiplayerCollectible";
            c.gameObject.AddComponent<SphereCollider>();
            c.ID = id;
        })).ToArray();
        Engine.Step();
        Assert.Same(coins[1].gameObject, UM.CurrentCollectibles[1]);

        foreach (MultiplayerCoinCollect c in coins)
            ball.SendMessage("OnTriggerEnter", c.GetComponent<SphereCollider>());
        // The first coin is worth 15 and the second 10, so 15 + 10 = 25. A picked coin is
        // deactivated, and the coin text shows the last gain, +10.
        Assert.Equal(25, UM.BonusCollected);
        Assert.False(coins[0].gameObject.activeSelf);
        Assert.Equal("+10", UM.TA_Coins.T.text);
        Assert.Empty(Engine.Errors);
    }
}
