using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Scene-building code that more than one test file uses.
static class Scene
{
    // What a run writes to the console (Debug.Log, print).
    public static string Output(Action a)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { a(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    // A new world for an online match: the game's statics that outlive a scene are cleared too.
    public static void ResetMatch()
    {
        Engine.Reset();
        Ball_Container.Ball = null;
        Ball_Container.Ball_Opponent = null;
        SyncBall.isStarted = false;
        PhotonMultiplayerManager.isBotPlaying = false;
    }

    // A scene script with its references filled by blank objects, as a scene would hand them
    // in. The blank scripts it refers to stay inactive. before runs ahead of Awake.
    public static T Build<T>(Action<T> before = null) where T : MonoBehaviour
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

    // Every achievement ID named after its field.
    public static void AchievementIds(AchievementManager AM)
    {
        foreach (System.Reflection.FieldInfo f in typeof(AchievementManager).GetFields())
            if (f.Name.StartsWith("ID_")) f.SetValue(AM, f.Name.Substring(3));
    }

    // The player signed in to Play Games through a GPGS_Manager.
    public static void SignIn()
    {
        PlayGamesStandIn.AllowSignIn("Ada");
        new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>().LoginManually();
        Engine.Step();
    }

    // A script on an inactive object of its own name.
    public static T Inactive<T>() where T : MonoBehaviour
    {
        GameObject g = new GameObject(typeof(T).Name);
        g.SetActive(false);
        return g.AddComponent<T>();
    }

    public static Sprite NewSprite()
    {
        return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
    }

    // Camera.main's translation list, which DynamicTranslation reads for every status text.
    public static void Translations()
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

    // The splash scene's persistent managers: Loading_Manager, and what with adds beside it
    // before the object wakes.
    public static Loading_Manager Managers(Action<GameObject> with = null)
    {
        GameObject managers = new GameObject("Managers");
        managers.SetActive(false);
        Loading_Manager LM = Engine.Fill(managers.AddComponent<Loading_Manager>());
        with?.Invoke(managers);
        managers.SetActive(true);
        return LM;
    }

    // The persistent managers with the interstitial manager linked to Loading_Manager, its
    // overlays hidden.
    public static Loading_Manager AdManagers(out Ad_Interstitial AI)
    {
        Ad_Interstitial ai = null;
        Loading_Manager LM = Managers(m =>
        {
            ai = m.AddComponent<Ad_Interstitial>();
            ai.LM = m.GetComponent<Loading_Manager>();
            ai.EnableLogs = true;
            Engine.Fill(ai);
        });
        AI = ai;
        LM.Loading_Screen.SetActive(false);
        LM.Black_Screen.SetActive(false);
        return LM;
    }

    // A UI_Manager with its references filled, its blank scripts inactive and its own Start not
    // run.
    public static UI_Manager UI()
    {
        return Build<UI_Manager>(u =>
        {
            u.PS = new List<GameObject>();
            u.enabled = false;
        });
    }

    // A level scene's UI_Manager with its references filled, its own Start run.
    public static UI_Manager LevelUI()
    {
        return Build<UI_Manager>(u =>
        {
            u.PS = new List<GameObject>();
            u.ButtonsLeft = new List<GameObject>();
            u.ButtonsRight = new List<GameObject>();
        });
    }

    // A networked ball prefab that PhotonNetwork.Instantiate looks up under Resources.
    public static SyncBall BallPrefab(string path, Skins_Container sc)
    {
        GameObject ball = new GameObject(path);
        Engine.RegisterResource(path, ball);
        ball.AddComponent<PhotonView>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MeshFilter>();
        ball.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        SyncBall sync = ball.AddComponent<SyncBall>();
        sync.SC = sc;
        return sync;
    }

    // The menu scene's multiplayer manager: it and the ping calculator live beside the
    // Loading_Manager, which keeps them across scene loads. with sets the rest of its fields.
    public static PhotonMultiplayerManager OnlineManager(Skins_Container sc, int flags, int pictures, Action<PhotonMultiplayerManager> with = null)
    {
        GameObject managers = new GameObject("Managers");
        Engine.Fill(managers.AddComponent<Loading_Manager>());
        // Its Start probes the internet with a WWW and connects once the probe passes (Connect).
        managers.AddComponent<PhotonPingCalculator>();
        managers.AddComponent<PhotonView>();
        PhotonMultiplayerManager pmm = managers.AddComponent<PhotonMultiplayerManager>();
        pmm.SC = sc;
        pmm.FC = new GameObject("FlagsContainer").AddComponent<FlagsContainer>();
        pmm.FC.Flags = Enumerable.Range(0, flags).Select(i => (Texture)new Texture2D(2, 2)).ToArray();
        pmm.ProfilePics = Enumerable.Range(0, pictures).Select(i => NewSprite()).ToArray();
        pmm.S_List = Enumerable.Range(0, pictures).Select(i => NewSprite()).ToList();
        pmm.SequenceDelay = 0.5f;
        pmm.DisconnectTime = 10;
        pmm.QuitTimeOut = 10;
        pmm.AllowMatchMaking = true;
        pmm.LM = managers.GetComponent<Loading_Manager>();
        with?.Invoke(pmm);
        // UI_Manager and ChatManager register themselves with the manager when the match scene
        // loads; the menu scene leaves them unset.
        GameObject matchOnly = new GameObject("match scene only");
        matchOnly.SetActive(false);
        pmm.UM = matchOnly.AddComponent<UI_Manager>();
        pmm.CM = matchOnly.AddComponent<ChatManager>();
        Engine.Fill(pmm);
        pmm.UM = null;
        pmm.CM = null;
        Object.Destroy(matchOnly);
        return pmm;
    }

    // The manager's first frames with the internet on: the ping calculator's probe passes and it
    // connects to the server. The internet stays on until the returned server is disposed.
    public static LocalWeb Connect(PhotonMultiplayerManager pmm)
    {
        LocalWeb web = new LocalWeb();
        Engine.Run(0.06f);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby, pmm.Status);
        return web;
    }

    // Find Opponent with the internet on: no open room, so the manager makes one and waits in it.
    public static void WaitInARoom(PhotonMultiplayerManager pmm)
    {
        pmm.Function_JoinOrCreateRoomAdvance();
        Engine.Run(0.08f);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.WaitingForOpponent, pmm.Status);
    }
}
