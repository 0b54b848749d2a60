/*
 * Tests scene loading and ad pacing around one persistent Loading_Manager. The constructor resets
 * the engine and builds the splash scene's managers, with DontDestroy_OnLoad keeping them through
 * every load. LoadAndWait calls Load_Level and steps past its delay. MakeLevelUI supplies a bare
 * level UI_Manager whose button handlers drive the win counter and the ad choice.
 * InterstitialsAsked counts show requests in the interstitial log text. The facts cover hiding the
 * overlays, the alternating win target, requesting a failed interstitial again, skippable videos
 * ending in OnAdClosed, and the match scene waiting for the opponent.
 */
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests
{
    readonly Loading_Manager LM;
    readonly Ad_Interstitial AI;

    public LoadingTests()
    {
        Engine.Reset();

        // The splash scene's persistent part: Loading_Manager with its overlays, and the
        // interstitial manager linked to it.
        LM = Scene.AdManagers(out AI);
        // Without this the managers would be destroyed by the first load; the first fact checks LM
        // still exists after several loads.
        LM.gameObject.AddComponent<DontDestroy_OnLoad>();
    }

    // A level scene's UI_Manager, for its ad step only. The rest of the level is not built: the
    // blank scripts it refers to stay inactive, and its own Start does not run.
    static UI_Manager MakeLevelUI(UI_Manager.Screen_Type screen, UI_Manager.Button_Clicked button)
    {
        UI_Manager UM = Scene.UI();
        UM.ScreenType = screen;
        UM.ButtonClicked = button;
        return UM;
    }

    void LoadAndWait(int scene, float delay, bool a, bool b)
    {
        LM.Load_Level(scene, delay, a, b);
        // Runs 0.1 s past the delay so the requested scene is active when the caller checks it.
        Engine.Run(delay + 0.1f);
    }

    static int InterstitialsAsked(Ad_Interstitial AI)
    {
        // The log text only grows, so the count is cumulative over the whole fact.
        return Regex.Matches(AI.T.text, "Show Interstitial called").Count;
    }

    [Fact]
    public void Load_Level_GoesToTheStore_AndFromALevelBackToTheMenu_HidingTheOverlays()
    {
        LoadAndWait(1, 0.7f, false, false);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // Menu to store: Loading_Screen covers the load and is hidden once scene 2 is up.
        LM.Load_Level(2, 0.1f, false, false);
        bool covered = false;
        // Steps at most 50 frames until scene 2 is active, noting whether Loading_Screen was
        // visible on any of them.
        for (int frame = 0; frame < 50 && SceneManager.GetActiveScene().buildIndex != 2; frame++)
        {
            Engine.Step();
            covered |= LM.Loading_Screen.activeSelf;
        }
        Assert.True(covered);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(LM.Loading_Screen.activeSelf);

        // Store back to the menu, then into level scene 3 (callers pass its index minus one).
        LoadAndWait(1, 0.1f, false, false);
        LoadAndWait(2, 0.5f, true, true);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // Restart reloads the level by its own index minus one.
        LoadAndWait(SceneManager.GetActiveScene().buildIndex - 1, 0.5f, true, true);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // Level to menu after an ad raised Black_Screen.
        LM.Black_Screen.SetActive(true);
        LoadAndWait(1, 0.5f, false, true);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(LM.Loading_Screen.activeSelf);
        Assert.False(LM.Black_Screen.activeSelf);
        // Unity's bool conversion is false for a destroyed object, so this proves the manager
        // outlived all the loads.
        Assert.True(LM);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WinCadence_AsksForAnInterstitialAtTheTarget_ThenSwitchesTheTarget()
    {
        PlayerPrefs.SetInt("FirstAdShown", 1);
        UI_Manager UM = MakeLevelUI(UI_Manager.Screen_Type.LevelComplete, UI_Manager.Button_Clicked.NextLevel);
        // The target starts at TotalPlayWin1. Wins below it ask for no ad; reaching it asks once,
        // resets the counter and switches the target to TotalPlayWin2, and that many more wins
        // switch it back.
        int first = LM.TotalPlayWin1, second = LM.TotalPlayWin2;
        Assert.Equal(first, LM.TargetTotalPlayWin);

        for (int win = 1; win < first; win++)
        {
            UM.On_Click_Next_Level();
        }
        Assert.Equal(0, InterstitialsAsked(AI));

        UM.On_Click_Next_Level();
        Assert.Equal(1, InterstitialsAsked(AI));
        Assert.Equal(second, LM.TargetTotalPlayWin);
        Assert.Equal(0, LM.CurrentTotalPlayWin);

        for (int win = 1; win <= second; win++)
        {
            UM.On_Click_Next_Level();
        }
        Assert.Equal(2, InterstitialsAsked(AI));
        Assert.Equal(first, LM.TargetTotalPlayWin);
        Assert.Empty(Engine.Errors);
    }

    // A level scene's request for its interstitial: arcade for GameType 0, else multiplayer.
    static void RequestInterstitialInLevel()
    {
        new GameObject("Ad_Request").AddComponent<Ad_Request_Interstitial>();
        // Two steps let the new component start and make its request before the asserts.
        Engine.Step();
        Engine.Step();
    }

    [Fact]
    public void Interstitial_ThatFailsToLoad_IsRequestedAfreshByTheNextLevel()
    {
        // With GameType unset the arcade interstitial is requested; after GameType 1 it is the
        // multiplayer one. Each failed load leaves the field null, and the next level's request
        // loads it.
        PlayerPrefs.SetInt("Levels_Played", 5);
        AdsStandIn.LoadFails = true;
        RequestInterstitialInLevel();
        Assert.Null(AI.interstitial_Arcade);
        AdsStandIn.LoadFails = false;
        RequestInterstitialInLevel();
        Assert.True(AI.interstitial_Arcade.IsLoaded());

        PlayerPrefs.SetInt("GameType", 1);
        AdsStandIn.LoadFails = true;
        RequestInterstitialInLevel();
        Assert.Null(AI.interstitial_Multiplayer);
        AdsStandIn.LoadFails = false;
        RequestInterstitialInLevel();
        Assert.True(AI.interstitial_Multiplayer.IsLoaded());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SkippableVideo_WithNoAdLoaded_EndsInOnAdClosed()
    {
        // The failure is set before the first 0.1 s, so the skippable video never loads.
        AdsStandIn.LoadFails = true;
        Engine.Run(0.1f);
        LoadAndWait(2, 0.5f, true, true);

        PlayerPrefs.SetInt("FirstAdShown", 1);
        UI_Manager UM = MakeLevelUI(UI_Manager.Screen_Type.LevelComplete, UI_Manager.Button_Clicked.Store);
        LM.AdType = Loading_Manager.Ad_Type.Skippable_Video;
        // One win short of the target, so this click reaches it and picks the ad.
        LM.CurrentTotalPlayWin = LM.TargetTotalPlayWin - 1;

        UM.On_Click_Store();
        // With no video loaded the type falls back to Interstitial, yet no interstitial is asked
        // for and the Store action still runs.
        Assert.Equal(Loading_Manager.Ad_Type.Interstitial, LM.AdType);
        Assert.Equal(0, InterstitialsAsked(AI));

        // OnAdClosed ran the Store action: the store scene loads.
        Engine.Run(0.6f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(LM.Loading_Screen.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SkippableVideo_ShownAndClosed_EndsInOnAdClosed_AndTheLoadHidesBlackScreen()
    {
        Engine.Run(0.1f);
        LoadAndWait(2, 0.5f, true, true);
        Assert.True(LM.Skippable_Video.IsLoaded());

        PlayerPrefs.SetInt("FirstAdShown", 1);
        UI_Manager UM = MakeLevelUI(UI_Manager.Screen_Type.LevelComplete, UI_Manager.Button_Clicked.Store);
        LM.AdType = Loading_Manager.Ad_Type.Skippable_Video;
        LM.CurrentTotalPlayWin = LM.TargetTotalPlayWin - 1;

        UM.On_Click_Store();
        // The shown video raises Black_Screen while level scene 3 is still active; within 1 s it
        // has closed and the store load hides both overlays.
        Assert.True(LM.Black_Screen.activeSelf);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        Engine.Run(1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(LM.Black_Screen.activeSelf);
        Assert.False(LM.Loading_Screen.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MatchScene_StaysCovered_UntilTheOpponentHasLoaded_ThenStartsLikeARematch()
    {
        PlayerPrefs.SetInt("GameType", 1);
        // The multiplayer manager beside Loading_Manager; its menu-side Start is not run.
        GameObject managers = LM.gameObject;
        // Added disabled, so only the RPC below drives the manager and the menu-side code does not
        // run.
        managers.AddComponent<PhotonPingCalculator>().enabled = false;
        managers.AddComponent<PhotonView>();
        PhotonMultiplayerManager PMM = managers.AddComponent<PhotonMultiplayerManager>();
        PMM.enabled = false;
        PMM.LM = LM;
        PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.Loading;

        // Match scene 4 loads under Loading_Screen, which stays up while Status is Loading.
        LoadAndWait(3, 0.5f, true, true);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.True(LM.Loading_Screen.activeSelf);

        // The match scene: its UI_Manager with the countdown, and the player's ball.
        UI_Manager UM = MakeLevelUI(UI_Manager.Screen_Type.Multiplayer, UI_Manager.Button_Clicked.MainMenuMultiplayer);
        CountDown CD = Engine.Fill(UM.CD);
        foreach (Counter_Fade CF in new[] { CD.T1, CD.T2, CD.T3, CD.T4 })
            Engine.Fill(CF);
        CD.gameObject.SetActive(true);
        CD.CanvasCounter.SetActive(false);
        GameObject ball = new GameObject("Ball_Player");
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<Ball_Fall_Control>().enabled = false;
        Ball_Container.Ball = ball;

        // The opponent's acknowledgement, through the manager's RPC.
        PMM.SendMessage("OnOpponentsLevelLoaded", true);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Playing, PMM.Status);
        Assert.True(LM.Loading_Screen.activeSelf);

        // Within 1.1 s the cover is gone, the ball is released and started, and the countdown
        // canvas is shown.
        Engine.Run(1.1f);
        Assert.False(LM.Loading_Screen.activeSelf);
        Assert.False(ball.GetComponent<Rigidbody>().isKinematic);
        Assert.True(ball.GetComponent<Ball_Fall_Control>().isStarted);
        Assert.True(CD.CanvasCounter.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
