/*
 * Drives the game's splash scenes, analytics screen naming and online chat and rematch flow
 * through a stepped engine and a simulated Photon server, then asserts scene indices, UI state,
 * sent RPCs and an empty Engine.Errors. The constructor and Dispose both clear static flags such
 * as isFirebaseSupported and isBonusLevel, because those statics would otherwise carry one test's
 * values into the next. BuildManager sets the pmm and web fields, and MatchScene relies on both.
 * The online tests therefore call MatchScene(BuildManager()) in that order. Helpers such as
 * RunUntilScene, ScreenLogged and LastSent turn engine time, console output and the sent-RPC log
 * into values the assertions can check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// xUnit creates a new instance for each test and calls Dispose after it, so pmm and web never
/// outlive one test.
/// </summary>
public class StartAndChatTests : System.IDisposable
{
    /// <summary>
    /// Assigned only by BuildManager and stays null in the splash and analytics tests.
    /// </summary>
    PhotonMultiplayerManager pmm;
    /// <summary>
    /// The connection returned by Scene.Connect; it is null unless BuildManager ran, which is why
    /// Dispose uses ?.
    /// </summary>
    LocalWeb web;

    public StartAndChatTests()
    {
        Scene.ResetMatch();
        // The constructor starts each test with Firebase off, so analytics logs nothing until a
        // test turns it on.
        AnalyticsManager.isFirebaseSupported = false;
        Main_Menu_UI.isBonusLevel = false;
    }

    public void Dispose()
    {
        web?.Dispose();
        // The online tests can leave these statics set, and the splash and analytics tests set
        // isFirebaseSupported and isBonusLevel to true.
        SyncBall.isStarted = false;
        PhotonMultiplayerManager.isBotPlaying = false;
        AnalyticsManager.isFirebaseSupported = false;
        Main_Menu_UI.isBonusLevel = false;
    }

    /// <summary>
    /// Counts each Engine.Step as 0.02 s and stops early once the scene is active; with seconds = 1
    /// that is about 50 steps at most. It never asserts, so callers check buildIndex afterwards.
    /// </summary>
    static void RunUntilScene(int scene, float seconds)
    {
        for (float t = 0; t < seconds && SceneManager.GetActiveScene().buildIndex != scene; t += 0.02f)
            Engine.Step();
    }

    // The splash scene (build 0) as example/Program.cs builds it: the persistent managers, then
    // the splash with its music, wake lock, version text and ad requests.
    static Loading_Manager BuildSplash(out GoToMainMenu GTM, out GameVersionNumber GVN)
    {
        Loading_Manager LM = Scene.Managers(m =>
        {
            m.AddComponent<DontDestroy_OnLoad>();
            Ad_Interstitial AI = m.AddComponent<Ad_Interstitial>();
            // Ad_Interstitial is wired to the Loading_Manager that Scene.Managers placed on the
            // same object.
            AI.LM = m.GetComponent<Loading_Manager>();
            Engine.Fill(AI);
            Engine.Fill(m.AddComponent<Ad_Rewarded>());
            Engine.Fill(m.AddComponent<AnalyticsManager>());
        });

        // The music prefab keeps itself through loads.
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroy_OnLoad>();
        Engine.RegisterResource("Music", music);

        GameObject splash = new GameObject("Splash");
        // Components added to an inactive GameObject get no Awake or OnEnable until activation.
        // Setting Duration, Col_Trans and MusicMan first means they are in place when the splash
        // scripts start.
        splash.SetActive(false);
        GTM = Engine.Fill(splash.AddComponent<GoToMainMenu>());
        GTM.Duration = 2;
        // A fully transparent colour; the test later checks the fade image ends on it.
        GTM.Col_Trans = new Color(0, 0, 0, 0);
        splash.AddComponent<InstantiateMusic>().MusicMan = music;
        splash.AddComponent<NeverSleepScript>();
        GVN = Engine.Fill(splash.AddComponent<GameVersionNumber>());
        splash.AddComponent<Ad_Request_Interstitial>();
        splash.AddComponent<Ad_Request_Rewarded>();
        AnalyticsCode AC = splash.AddComponent<AnalyticsCode>();
        AC.ManualName = "SplashScreen";
        splash.SetActive(true);
        return LM;
    }

    [Fact]
    public void Splash_LoadsTheMainMenu_KeepingTheManagersAndTheMusic_AndDroppingTheSplash()
    {
        Loading_Manager LM = BuildSplash(out GoToMainMenu GTM, out GameVersionNumber GVN);
        // A single step runs the splash scripts' Start methods, which set the wake lock and both
        // version texts.
        Engine.Step();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("v1.0", GVN.T1.text);
        Assert.Equal("v1.0", GVN.T2.text);
        Assert.Single(Object.FindObjectsOfType<AudioSource>());

        // GoToMainMenu hands over after its Duration, Loading_Manager loads after its 0.7 s.
        Engine.Run(2.6f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        RunUntilScene(1, 1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new Color(0, 0, 0, 0), GTM.Im.color);

        // Unity's bool conversion is false for a destroyed object, so GTM went with the splash
        // while LM survived the load.
        Assert.False(GTM);
        Assert.Null(GameObject.Find("Splash"));
        Assert.True(LM);
        Assert.False(LM.Loading_Screen.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<Ad_Interstitial>());
        Assert.NotNull(Object.FindObjectOfType<AnalyticsManager>());
        AudioSource kept = Object.FindObjectOfType<AudioSource>();
        Assert.NotNull(kept);
        Assert.Equal("Music(Clone)", kept.name);
        // The Firebase check, begun in AnalyticsManager.Start, ends off the main thread.
        for (int i = 0; i < 100 && !AnalyticsManager.isFirebaseSupported; i++)
            System.Threading.Thread.Sleep(10);
        Assert.True(AnalyticsManager.isFirebaseSupported);
        Assert.Empty(Engine.Errors);
    }

    // The other splash pair the build keeps: GoToMain loads scene 1 itself, SetWakeLockON keeps
    // the screen on, and the version text has only one of its two fields set.
    [Fact]
    public void OtherSplash_GoToMain_LoadsSceneOneAfterItsDelay_WithOneVersionTextLeftEmpty()
    {
        GameObject splash = new GameObject("Splash");
        splash.SetActive(false);
        // Delay 1 means the 0.9 s run below is just short of the load.
        splash.AddComponent<GoToMain>().Delay = 1;
        splash.AddComponent<SetWakeLockON>();
        GameVersionNumber GVN = splash.AddComponent<GameVersionNumber>();
        // Only T1 is assigned and T2 stays null; the empty Errors check shows GameVersionNumber
        // copes with that.
        GVN.T1 = new GameObject("Version").AddComponent<Text>();
        splash.SetActive(true);

        Engine.Run(0.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("v1.0", GVN.T1.text);
        RunUntilScene(1, 0.5f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("Splash"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Captures console output around one AnalyticsCode Start and returns the trimmed log line, or
    /// "" when nothing was logged. The finally block restores Console.Out even if the step throws,
    /// and destroying the object keeps later calls from logging twice.
    /// </summary>
    static string ScreenLogged(AnalyticsCode.Scene_Type type)
    {
        System.IO.TextWriter old = System.Console.Out;
        System.IO.StringWriter w = new System.IO.StringWriter();
        System.Console.SetOut(w);
        try
        {
            AnalyticsCode AC = new GameObject("AnalyticsCode").AddComponent<AnalyticsCode>();
            AC.SceneType = type;
            AC.ManualName = "Store";
            Engine.Step();
            Object.Destroy(AC.gameObject);
        }
        finally { System.Console.SetOut(old); }
        return w.ToString().Trim();
    }

    // Each scene's AnalyticsCode names its screen from the mode, level and game type; nothing is
    // sent before the Firebase check has passed.
    [Fact]
    public void AnalyticsCode_NamesTheScreen_FromModeLevelAndGameType()
    {
        GameObject levels = new GameObject("MaximumLevelManager");
        // Activated only after MaxLevels is set, so the manager starts with the limit of 20.
        levels.SetActive(false);
        levels.AddComponent<MaximumLevelManager>().MaxLevels = 20;
        levels.SetActive(true);
        PhotonMultiplayerManager.MultiplayerMinLevels = 11;
        PhotonMultiplayerManager.MultiplayerMaxLevels = 25;
        PlayerPrefs.SetInt("Selected_Level", 7);
        // Everything is configured, but Firebase is still off from the constructor, so nothing is
        // logged.
        Assert.Equal("", ScreenLogged(AnalyticsCode.Scene_Type.Manual));

        AnalyticsManager.isFirebaseSupported = true;
        // Auto logs the ManualName "Store", whereas Manual builds its name from the prefs below.
        Assert.Equal("[Log] Firebase SetCurrentScreen Store", ScreenLogged(AnalyticsCode.Scene_Type.Auto));
        // With GameMode unset, level 7 gives FixedShots, and the level number is padded to two
        // digits.
        Assert.Equal("[Log] Firebase SetCurrentScreen FixedShots_Level_07", ScreenLogged(AnalyticsCode.Scene_Type.Manual));
        PlayerPrefs.SetInt("GameMode", 1);
        Assert.Equal("[Log] Firebase SetCurrentScreen TimeTrial_Level_07", ScreenLogged(AnalyticsCode.Scene_Type.Manual));
        PlayerPrefs.SetInt("Selected_Level", 21);
        // Level 21 is above MaxLevels 20, so the name falls back to SplashScreen_1.
        Assert.Equal("[Log] Firebase SetCurrentScreen SplashScreen_1", ScreenLogged(AnalyticsCode.Scene_Type.Manual));
        PlayerPrefs.SetInt("GameType", 1);
        // With GameType 1, level 21 lies within 11..25 and is named Level_11.
        Assert.Equal("[Log] Firebase SetCurrentScreen MultiPlayer_Level_11", ScreenLogged(AnalyticsCode.Scene_Type.Manual));
        PlayerPrefs.SetInt("Selected_Level", 7);
        // Level 7 is below the multiplayer minimum of 11, so the name is SplashScreen_2.
        Assert.Equal("[Log] Firebase SetCurrentScreen SplashScreen_2", ScreenLogged(AnalyticsCode.Scene_Type.Manual));
        Main_Menu_UI.isBonusLevel = true;
        // The bonus flag overrides mode, type and level.
        Assert.Equal("[Log] Firebase SetCurrentScreen Bonus_Level", ScreenLogged(AnalyticsCode.Scene_Type.Manual));
        Assert.Empty(Engine.Errors);
    }

    // The menu's multiplayer manager beside Loading_Manager, connected by the ping calculator (the
    // internet on), with the networked ball prefab it spawns in the match scene.
    Skins_Container BuildManager()
    {
        // GameType 1 selects multiplayer, as the analytics test also shows.
        PlayerPrefs.SetInt("GameType", 1);
        Scene.Translations();
        new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>();
        Skins_Container sc = new GameObject("Skins_Container").AddComponent<Skins_Container>();
        // One texture of each kind means the player's skin index is 0, which the match test
        // expects in ApplySkinToOpponentBall.
        sc.TexturesBall = new Texture[] { new Texture2D(2, 2) };
        sc.TexturesTrack = new Texture[] { new Texture2D(2, 2) };
        sc.meshType = new Skins_Container.MeshType[1];
        sc.MeshGolf = new Mesh();
        // Keeps the skins container alive through the load into match scene 4.
        Object.DontDestroyOnLoad(sc);
        GameObject ball = Scene.BallPrefab("Ball_1_Prefab", sc).gameObject;
        ball.tag = "Ball_1";
        ball.AddComponent<Ball_Fall_Control>().enabled = false;
        ball.AddComponent<AssignPlayerBall>();

        // A single wait value of 3 makes the bot wait fixed; the Back test runs 4 s to get past
        // it.
        pmm = Scene.OnlineManager(sc, 1, 1, p => p.RandomWaits = new[] { 3 });
        web = Scene.Connect(pmm);
        return sc;
    }

    // The match scene's chat, rematch button and UI_Manager (its own Start not run: it would only
    // register itself with the manager, which the test does), the match on with a real opponent.
    UI_Manager MatchScene(Skins_Container sc)
    {
        Scene.WaitInARoom(pmm);
        PhotonServer.OpponentJoins("rival");
        Engine.Step();
        // The opponent's details are sent before the scene switch; "Rival" later shows as
        // CM.T_OpponentName.
        PhotonServer.OpponentSendsRpc("OnOpponentDetailReceived", "Rival", "", 18, 0);
        RunUntilScene(4, 6f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);

        UI_Manager UM = Scene.UI();
        UM.CurrentCollectibles = new GameObject[2];
        UM.CD = null;
        pmm.UM = UM;

        ChatManager CM = UM.CM;
        // A message index selects from this list: 1 is "Good luck" and 2 is "Nice shot".
        CM.ChatList = new[] { "Hi", "Good luck", "Nice shot" }.Select(s => { Text t = new GameObject(s).AddComponent<Text>(); t.text = s; return t; }).ToArray();
        // Messages stay for 2 s and then fade at rate 1, which the chat test times against.
        CM.MsgDurationPlayer = CM.MsgDurationOpponent = 2;
        CM.FadeSpeed = 1;
        CM.PMM = pmm;
        Engine.Fill(CM);
        CM.gameObject.SetActive(true);
        Engine.Fill(UM.RB);
        Engine.Fill(UM.RB.SS);
        UM.RB.gameObject.SetActive(true);

        Start_Game SG = UM.SG;
        SG.SC = sc;
        SG.CM = CM;
        Engine.Fill(SG);
        SG.gameObject.AddComponent<PhotonView>();
        // A material with a null shader is enough to give the renderer a sharedMaterial.
        SG.R1.sharedMaterial = new Material((Shader)null);
        SG.Ball_Follower.gameObject.AddComponent<TrailRenderer>();
        SG.gameObject.SetActive(true);
        // The Input_Control that SetPlayerBallPosition finds; UM.IC stays inactive.
        new GameObject("Input_Control").AddComponent<Input_Control>().enabled = false;
        // The match scene's Ball_Container wires and places the player's ball kept from the menu.
        Scene.Build<Ball_Container>(b => { b.SG = SG; b.PMM = pmm; });

        // SendMessage calls the method by name on the manager's GameObject, passing true.
        pmm.SendMessage("OnOpponentsLevelLoaded", true);
        Engine.Run(1.1f);
        // After 1.1 s the player's ball is released from kinematic, which shows the match is
        // running.
        Assert.False(Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic);
        return UM;
    }

    static PhotonServer.SentRpc LastSent(string method)
    {
        // Enumerable.Last throws when no RPC of that name was sent, so a missing send fails the
        // test there.
        return PhotonServer.SentRpcs.Last(r => r.Method == method);
    }

    [Fact]
    public void OnlineMatch_ChatBothWays_ThenARematchAskedByTheOpponent_IsAcceptedAndRestartsTheMatch()
    {
        UI_Manager UM = MatchScene(BuildManager());
        ChatManager CM = UM.CM;
        Assert.Same(CM, pmm.CM);
        // The match start sends the player's skin, and the ball's pose streams to the opponent.
        Assert.Same(UM.SG.GetComponent<PhotonView>(), LastSent("ApplySkinToOpponentBall").View);
        Assert.Equal(new object[] { 0 }, LastSent("ApplySkinToOpponentBall").Args);
        PhotonView ballView = Ball_Container.Ball.GetComponent<PhotonView>();
        // The latest stream from the ball's view carries its current position as the first value.
        Assert.Equal(Ball_Container.Ball.transform.position, PhotonServer.SentStreams.Last(v => v.View == ballView).Values[0]);
        Assert.Equal("Rival", CM.T_OpponentName.text);
        Assert.Equal(0f, CM.CG_OpponentMessage.alpha);

        // The player opens the chat and picks a message: the opponent gets its index.
        CM.OnChatButtonClick();
        Assert.True(CM.PanelChat.activeSelf);
        CM.SendMessageToOpponent(1);
        Assert.False(CM.PanelChat.activeSelf);
        Assert.Equal(PhotonTargets.Others, LastSent("OnOpponentMessageReceived").Target);
        Assert.Equal(new object[] { 1 }, LastSent("OnOpponentMessageReceived").Args);
        // Sending shows the message on the player's own side at full alpha.
        Assert.Equal("Good luck", CM.T_PlayerMessage.text);
        Assert.Equal(1f, CM.CG_PlayerMessage.alpha);

        // The opponent's message shows for its duration, then fades.
        PhotonServer.OpponentSendsRpc("OnOpponentMessageReceived", 2);
        Engine.Step();
        Assert.Equal("Nice shot", CM.T_OpponentMessage.text);
        Assert.Equal(1f, CM.CG_OpponentMessage.alpha);
        // 1.5 s is within the 2 s duration, so the message stays opaque.
        Engine.Run(1.5f);
        Assert.Equal(1f, CM.CG_OpponentMessage.alpha);
        // After 3.1 s in total the 2 s hold and roughly 1 s fade have finished, and the player's
        // message, sent earlier, is gone too.
        Engine.Run(1.6f);
        Assert.Equal(0f, CM.CG_OpponentMessage.alpha);
        Assert.Equal(0f, CM.CG_PlayerMessage.alpha);

        // The result screen: the opponent asks for a rematch and the player accepts.
        Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;
        pmm.Status = PhotonMultiplayerManager.MultiplayerStatus.InResult;
        PhotonServer.OpponentSendsRpc("OnRematchRequestedByOpponent");
        Engine.Step();
        Assert.True(pmm.isOpponentReadyForRematch);
        Assert.Equal("Opponent Requesting", UM.RB.T_Status.text);
        Assert.True(UM.RB.SS.enabled);

        // The opponent reports a ping of 70 ms, used in the restart delay below.
        PhotonServer.OpponentSendsRpc("OnOpponentPingReceived", 70);
        Engine.Step();
        UM.OnRematch_Click();
        Assert.Equal(PhotonTargets.Others, LastSent("OnRematchAcceptedByOpponent").Target);
        Assert.False(UM.RB.CG.interactable);
        // After both pings (50 + 70 ms) the match restarts behind the loading screen, then opens
        // a second later.
        Engine.Run(0.1f);
        // 0.1 s is below the 0.12 s that 50 + 70 ms gives, so the status is still InResult. The
        // next 0.04 s takes the total to 0.14 s, past it.
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.InResult, pmm.Status);
        Engine.Run(0.04f);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Playing, pmm.Status);
        Assert.True(pmm.LM.Loading_Screen.activeSelf);
        Assert.False(pmm.isOpponentReadyForRematch);
        Assert.True(UM.RB.CG.interactable);
        Assert.Equal(string.Empty, UM.RB.T_Status.text);
        // The restart resets the shot count to its default.
        Assert.Equal(UM.ShotsLeftDefault, UM.Shots_Left);
        Engine.Run(1.1f);
        Assert.False(pmm.LM.Loading_Screen.activeSelf);
        Assert.False(Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnlineMatch_ThePlayerAsksForTheRematch_AndTheOpponentsAcceptRestartsIt()
    {
        UI_Manager UM = MatchScene(BuildManager());
        pmm.Status = PhotonMultiplayerManager.MultiplayerStatus.InResult;
        // Zero shots, so the later check proves the reset.
        UM.Shots_Left = 0;

        UM.OnRematch_Click();
        Assert.Equal("Waiting", UM.RB.T_Status.text);
        Assert.True(pmm.isPlayerReadyForRematch);
        Assert.Equal(PhotonTargets.Others, LastSent("OnRematchRequestedByOpponent").Target);
        // A full second without an answer leaves the status at InResult; a request alone restarts
        // nothing.
        Engine.Run(1f);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.InResult, pmm.Status);

        PhotonServer.OpponentSendsRpc("OnRematchAcceptedByOpponent");
        Engine.Step();
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Playing, pmm.Status);
        Assert.False(pmm.isPlayerReadyForRematch);
        Assert.Equal(UM.ShotsLeftDefault, UM.Shots_Left);
        Assert.Empty(Engine.Errors);
    }

    // Harmless mistakes: a rematch button shown while the player is alone in the room locks
    // itself, and a chat message that arrives before the match scene's chat exists is dropped.
    [Fact]
    public void RematchButtonAloneInTheRoom_Locks_AndChatBeforeTheMatchScene_IsDropped()
    {
        BuildManager();
        Scene.WaitInARoom(pmm);
        // The button and its status are set up inactive and only activated after RBS.CG is linked.
        RematchButton RB = Engine.Fill(Scene.Inactive<RematchButton>());
        Engine.Fill(RB.SS);
        RematchButtonStatus RBS = RB.gameObject.AddComponent<RematchButtonStatus>();
        RBS.CG = RB.CG;
        RB.gameObject.SetActive(true);
        // Locked from the moment it is activated.
        Assert.False(RB.CG.interactable);
        Engine.Step();
        Assert.True(RBS.isinRoom);
        // After one step the button is dimmed to 0.6, and both scripts disable themselves.
        Assert.Equal(0.6f, RB.CG.alpha);
        Assert.False(RB.enabled);
        Assert.False(RBS.enabled);

        PhotonServer.OpponentJoins("rival");
        Engine.Step();
        PhotonServer.OpponentSendsRpc("OnOpponentMessageReceived", 1);
        Engine.Step();
        // No match scene has set pmm.CM, so the message is dropped without an error.
        Assert.Null(pmm.CM);
        Assert.Empty(Engine.Errors);
    }

    // Bot match (job 20), harmless mistake: Back while waiting for an opponent leaves the room,
    // and no bot comes once its wait is over.
    [Fact]
    public void BackWhileWaitingForAnOpponent_LeavesTheRoom_AndNoBotComes()
    {
        BuildManager();
        Scene.WaitInARoom(pmm);
        // Alone in the room, the manager starts waiting for a bot.
        Assert.True(pmm.isWaitingForBot);
        pmm.OnClickBack();
        // 4 s is past the 3 from RandomWaits, so a bot would have arrived by now had Back not
        // cancelled the wait.
        Engine.Run(4f);
        Assert.False(PhotonMultiplayerManager.isBotPlaying);
        Assert.False(PhotonNetwork.inRoom);
        // Leaving the room keeps the connection and returns the manager to ReadyInLobby.
        Assert.True(PhotonNetwork.connected);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby, pmm.Status);
        Assert.NotEqual(4, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Errors);
    }
}
