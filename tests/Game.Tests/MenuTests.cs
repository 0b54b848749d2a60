using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    readonly Loading_Manager LM;

    public MenuTests()
    {
        Engine.Reset();
        Main_Menu_UI.isBonusLevel = false;
        Main_Menu_UI.NextMatchRequested = false;
        StoreManager.Level_Request = false;
        StoreManager.DefaultSection = null;
        StoreManager.DefaultCategory = null;

        Translations();
        GameObject managers = new GameObject("Managers");
        managers.SetActive(false);
        LM = Engine.Fill(managers.AddComponent<Loading_Manager>());
        managers.SetActive(true);
        LoadAndWait(1, 0.1f, false, false);
    }

    // Camera.main's translation list, which DynamicTranslation reads.
    static void Translations()
    {
        GameObject texts = new GameObject("Translation_Manager");
        texts.SetActive(false);
        Translation_Manager tm = texts.AddComponent<Translation_Manager>();
        tm.TranslatedText = Enumerable.Range(0, 300).Select(i => "text " + i).ToArray();
        Object.DontDestroyOnLoad(texts);

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        TranslationElementsList tel = cam.AddComponent<TranslationElementsList>();
        tel.ElementList = new Translation_ID[0];
        tel.TM = tm;
        Object.DontDestroyOnLoad(cam);
    }

    void LoadAndWait(int scene, float delay, bool a, bool b)
    {
        LM.Load_Level(scene, delay, a, b);
        Engine.Run(delay + 0.1f);
    }

    static void RunUntilScene(int scene)
    {
        for (int frame = 0; frame < 300 && SceneManager.GetActiveScene().buildIndex != scene; frame++)
            Engine.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    // A scene script with its references filled by blank objects, as a scene would hand them
    // in. The blank scripts it refers to stay inactive. before runs ahead of Awake.
    static T Build<T>(System.Action<T> before = null) where T : MonoBehaviour
    {
        GameObject g = new GameObject(typeof(T).Name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        before?.Invoke(c);
        Engine.Fill(c);
        foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true))
            if (mb != c) mb.gameObject.SetActive(false);
        g.SetActive(true);
        return c;
    }

    static T Inactive<T>() where T : MonoBehaviour
    {
        GameObject g = new GameObject(typeof(T).Name);
        g.SetActive(false);
        return g.AddComponent<T>();
    }

    static Main_Menu_UI BuildMenu()
    {
        Main_Menu_UI MMU = Build<Main_Menu_UI>();
        MMU.Panel_LevelSelection.SetActive(false);
        return MMU;
    }

    // The store scene: seven balls, one of each category, in the order of Balls_Category.
    static StoreManager BuildStore()
    {
        StoreManager SM = Build<StoreManager>(s =>
        {
            s.IDs_Country = new[] { 0 };
            s.IDs_Special = new[] { 1 };
            s.IDs_Colors = new[] { 2 };
            s.IDs_Limited = new[] { 3 };
            s.IDs_Alphabet = new[] { 4 };
            s.IDs_Nature = new[] { 5 };
            s.IDs_Animal = new[] { 6 };
            s.SKC = Inactive<Skins_Container>();
            s.SKC.TexturesBall = Enumerable.Range(0, 7).Select(i => (Texture)new Texture2D(2, 2)).ToArray();
            s.SKC.TexturesTrack = new Texture[] { new Texture2D(2, 2) };
            s.SKC.BallCategory = Enumerable.Range(0, 7).Select(i => (StoreManager.Balls_Category)i).ToArray();
            s.SKC.BallsIncluded = Enumerable.Repeat(true, 7).ToArray();
            s.SKC.meshType = new Skins_Container.MeshType[7];
            s.FC = Inactive<FlagsContainer>();
            s.FC.Flags = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2) };
            s.AH = Inactive<AchievementHolder>();
            s.AH.AM = Inactive<AchievementManager>();
        });
        foreach (Renderer r in new[] { SM.Ball_Renderer, SM.R1, SM.R2, SM.R3, SM.R4, SM.R_Flag })
            r.sharedMaterial = new Material((Shader)null);
        SM.Ball_Renderer.gameObject.AddComponent<MeshFilter>();
        return SM;
    }

    [Fact]
    public void AnOffer_OpensTheStoreOnTheSectionAndTabItAskedFor()
    {
        // The menu's every-day offer: only its Nature button runs.
        Inactive<EveryDayOffers>().OnButtonClick_Nature();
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
        PhotonMultiplayerManager PMM = Build<PhotonMultiplayerManager>(p =>
        {
            p.gameObject.AddComponent<PhotonPingCalculator>().enabled = false;
            p.gameObject.AddComponent<PhotonView>();
            p.SC = Inactive<Skins_Container>();
            p.SC.TexturesBall = new Texture[] { new Texture2D(2, 2) };
            p.ProfilePics = new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero) };
            p.UM = Inactive<UI_Manager>();
            p.CM = Inactive<ChatManager>();
            p.LM = Object.FindObjectOfType<Loading_Manager>();
            Object.DontDestroyOnLoad(p.gameObject);
        });
        PMM.UM = null;
        PMM.CM = null;
        Engine.Step();

        // The result screen of an online match: Next Match leaves for the menu.
        PlayerPrefs.SetInt("GameType", 1);
        UI_Manager UM = Build<UI_Manager>(u =>
        {
            u.PS = new List<GameObject>();
            u.enabled = false;
        });
        UM.CM.PMM = PMM;
        UM.On_Click_NextMatch_Multiplayer();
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
        PlayerPrefs.SetInt("Levels_Played", 2);
        Main_Menu_UI MMU = BuildMenu();
        VideoAd_For_LevelSkip_LevelSelection video = Inactive<VideoAd_For_LevelSkip_LevelSelection>();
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
        MMU.OnClick_GameMode(1);
        Assert.True(MMU.Panel_LevelSelection.activeSelf);
        MMU.OnClick_Level(1);
        RunUntilScene(3);
        Assert.False(Main_Menu_UI.isBonusLevel);

        // The level scene's UI_Manager, its controls chosen already.
        PlayerPrefs.SetInt("FirstControls", 1);
        UI_Manager UM = Build<UI_Manager>(u =>
        {
            u.PS = new List<GameObject>();
            u.ButtonsLeft = new List<GameObject>();
            u.ButtonsRight = new List<GameObject>();
        });
        UM.CM.PMM = Inactive<PhotonMultiplayerManager>();
        Engine.Fill(UM.RA);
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
