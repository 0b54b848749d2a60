/*
 * Drives menu and store flows on the test Engine. Each test builds by hand only the scene objects
 * it needs, clicks their public handlers and steps frames until the expected build index is
 * active. It then checks panels, static flags, PlayerPrefs and that Engine.Errors stayed empty.
 * The constructor clears the statics that carry requests between scenes and loads build index 1,
 * so every test starts from the same menu state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    readonly Loading_Manager LM;

    public MenuTests()
    {
        // Static flags outlive the objects of an earlier test and of a scene load, so each is set
        // back to its resting value before anything reads it.
        Engine.Reset();
        Main_Menu_UI.isBonusLevel = false;
        Main_Menu_UI.NextMatchRequested = false;
        StoreManager.Level_Request = false;
        StoreManager.DefaultSection = null;
        StoreManager.DefaultCategory = null;

        Scene.Translations();
        LM = Scene.Managers();
        LoadAndWait(1, 0.1f, false, false);
    }

    /// <summary>
    /// Runs 0.1 s past the load delay. With delay 0.1 the engine runs 0.2 s, so the delayed load
    /// has come through before the caller goes on.
    /// </summary>
    void LoadAndWait(int scene, float delay, bool a, bool b)
    {
        LM.Load_Level(scene, delay, a, b);
        Engine.Run(delay + 0.1f);
    }

    static void RunUntilScene(int scene)
    {
        // Stops as soon as the wanted build index is active, or after 300 frames. If the load
        // never arrives, the assert then fails the test instead of stepping forever.
        for (int frame = 0; frame < 300 && SceneManager.GetActiveScene().buildIndex != scene; frame++)
            Engine.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    static Main_Menu_UI BuildMenu()
    {
        Main_Menu_UI MMU = Scene.Build<Main_Menu_UI>();
        MMU.Panel_LevelSelection.SetActive(false);
        return MMU;
    }

    // The store scene: seven balls, one of each category, in the order of Balls_Category.
    static StoreManager BuildStore()
    {
        StoreManager SM = Scene.Build<StoreManager>(s =>
        {
            // One ID per category, 0 to 6, and BallCategory maps ball i to category value i, so
            // ball index and category agree for every ball.
            s.IDs_Country = new[] { 0 };
            s.IDs_Special = new[] { 1 };
            s.IDs_Colors = new[] { 2 };
            s.IDs_Limited = new[] { 3 };
            s.IDs_Alphabet = new[] { 4 };
            s.IDs_Nature = new[] { 5 };
            s.IDs_Animal = new[] { 6 };
            s.SKC = Scene.Inactive<Skins_Container>();
            s.SKC.TexturesBall = Enumerable.Range(0, 7).Select(i => (Texture)new Texture2D(2, 2)).ToArray();
            s.SKC.TexturesTrack = new Texture[] { new Texture2D(2, 2) };
            s.SKC.BallCategory = Enumerable.Range(0, 7).Select(i => (StoreManager.Balls_Category)i).ToArray();
            s.SKC.BallsIncluded = Enumerable.Repeat(true, 7).ToArray();
            s.SKC.meshType = new Skins_Container.MeshType[7];
            s.FC = Scene.Inactive<FlagsContainer>();
            s.FC.Flags = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2) };
            s.AH = Scene.Inactive<AchievementHolder>();
            s.AH.AM = Scene.Inactive<AchievementManager>();
        });
        // Each listed renderer gets its own material, and the ball renderer gets a MeshFilter,
        // before the first Engine.Step runs the store's code on them.
        foreach (Renderer r in new[] { SM.Ball_Renderer, SM.R1, SM.R2, SM.R3, SM.R4, SM.R_Flag })
            r.sharedMaterial = new Material((Shader)null);
        SM.Ball_Renderer.gameObject.AddComponent<MeshFilter>();
        return SM;
    }

    [Fact]
    public void AnOffer_OpensTheStoreOnTheSectionAndTabItAskedFor()
    {
        // The menu's every-day offer: only its Nature button runs.
        Scene.Inactive<EveryDayOffers>().OnButtonClick_Nature();
        // The offer's click only starts a load. BuildStore runs once build index 2 is active, so
        // the store's first frame sees what the click left in StoreManager's statics.
        RunUntilScene(2);

        StoreManager SM = BuildStore();
        Engine.Step();

        Assert.True(SM.SectionBall.activeSelf);
        Assert.False(SM.FrontPanel.activeSelf);
        Assert.Equal(StoreManager.Balls_Category.Nature, SM.BallCategory);
        Assert.Null(StoreManager.DefaultSection);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NextMatchRequested_StartsMatchmakingWhenTheMenuLoads()
    {
        new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>();
        // UM and CM are filled while Build sets the manager up and are cleared right after, so
        // every later frame runs with both null.
        PhotonMultiplayerManager PMM = Scene.Build<PhotonMultiplayerManager>(p =>
        {
            p.gameObject.AddComponent<PhotonPingCalculator>().enabled = false;
            p.gameObject.AddComponent<PhotonView>();
            p.SC = Scene.Inactive<Skins_Container>();
            p.SC.TexturesBall = new Texture[] { new Texture2D(2, 2) };
            p.ProfilePics = new[] { Scene.NewSprite() };
            p.UM = Scene.Inactive<UI_Manager>();
            p.CM = Scene.Inactive<ChatManager>();
            p.LM = Object.FindObjectOfType<Loading_Manager>();
            Object.DontDestroyOnLoad(p.gameObject);
        });
        PMM.UM = null;
        PMM.CM = null;
        Engine.Step();

        // The result screen of an online match: Next Match leaves for the menu.
        PlayerPrefs.SetInt("GameType", 1);
        UI_Manager UM = Scene.UI();
        UM.CM.PMM = PMM;
        UM.On_Click_NextMatch_Multiplayer();
        // This static flag carries the request across the load. The menu built after the load
        // clears it and starts matchmaking.
        Assert.True(Main_Menu_UI.NextMatchRequested);
        RunUntilScene(1);

        BuildMenu();
        Engine.Run(0.2f);

        Assert.False(Main_Menu_UI.NextMatchRequested);
        Assert.Equal(1, PlayerPrefs.GetInt("GameType", 0));
        Assert.Equal("text 85", PMM.T_Status.text);
        Assert.True(PMM.LoadingOverlay.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLevelSelectVideo_UnlocksTheNextLevel()
    {
        // With two levels played, level 4 stays locked: the first click leaves build index 1
        // active. Only after the reward raises Levels_Played to 3 does the same click load index
        // 3.
        PlayerPrefs.SetInt("Levels_Played", 2);
        Main_Menu_UI MMU = BuildMenu();
        VideoAd_For_LevelSkip_LevelSelection video = Scene.Inactive<VideoAd_For_LevelSkip_LevelSelection>();
        video.MMU = MMU;
        Engine.Step();

        MMU.OnClick_Level(4);
        Engine.Run(0.7f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        video.GiveReward_SkipLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("Levels_Played", 0));

        MMU.OnClick_Level(4);
        RunUntilScene(3);
        Assert.Equal(4, PlayerPrefs.GetInt("Selected_Level", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimeTrialChosenInTheMenu_RunsTheLevelTimer()
    {
        Main_Menu_UI MMU = BuildMenu();
        Engine.Step();
        // Mode 1 is time trial here: the level UI then shows the time left and hides the shots
        // left.
        MMU.OnClick_GameMode(1);
        Assert.True(MMU.Panel_LevelSelection.activeSelf);
        MMU.OnClick_Level(1);
        RunUntilScene(3);
        Assert.False(Main_Menu_UI.isBonusLevel);

        // The level scene's UI_Manager, its controls chosen already.
        PlayerPrefs.SetInt("FirstControls", 1);
        UI_Manager UM = Scene.LevelUI();
        UM.CM.PMM = Scene.Inactive<PhotonMultiplayerManager>();
        Engine.Fill(UM.RA);
        // Set before the first frames run, so the clock starts from 60 s. 1.5 s after StartTime,
        // 60 − 1.5 = 58.5, hence the 58.4 to 58.6 range.
        UM.LD.Max_Time = 60;
        Engine.Run(0.2f);
        Assert.True(UM.T_Time_Left.gameObject.activeSelf);
        Assert.False(UM.T_Shots_Left.gameObject.activeSelf);

        // Input_Control starts the clock with the first shot.
        UM.StartTime = true;
        Engine.Run(1.5f);

        Assert.InRange(UM.T_Remaining, 58.4f, 58.6f);
        Assert.StartsWith("text 198 : 00 : 58", UM.T_Time_Left.text);
        Assert.Empty(Engine.Errors);
    }
}
