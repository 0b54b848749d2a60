using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BotTests : IDisposable
{
    PhotonMultiplayerManager pmm;
    Skins_Container sc;
    Random_DP_Names rdn;
    UI_Manager um;
    LocalWeb web;

    public BotTests()
    {
        Scene.ResetMatch();
        PlayerPrefs.SetInt("GameType", 1);
        BuildMenuScene();
    }

    public void Dispose()
    {
        web?.Dispose();
        PhotonMultiplayerManager.isBotPlaying = false;
    }

    static Text NewText(string s)
    {
        Text t = new GameObject(s).AddComponent<Text>();
        t.text = s;
        return t;
    }

    // The menu scene's multiplayer objects (the manager lives beside the Loading_Manager, which
    // keeps them across scene loads), connected by the ping calculator with the internet on.
    void BuildMenuScene()
    {
        Scene.Translations();
        new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>();

        sc = new GameObject("Skins_Container").AddComponent<Skins_Container>();
        sc.TexturesBall = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
        sc.meshType = new[] { Skins_Container.MeshType.MeshGolf, Skins_Container.MeshType.MeshSports, Skins_Container.MeshType.MeshGolf };
        sc.MeshGolf = new Mesh();
        sc.MeshSports = new Mesh();

        // The networked ball the game spawns for the player, and the bot's ball.
        GameObject player = Scene.BallPrefab("Ball_1_Prefab", sc).gameObject;
        player.tag = "Ball_1";
        player.AddComponent<Ball_Fall_Control>().enabled = false;
        GameObject bot = Scene.BallPrefab("Ball_Bot_Prefab", sc).gameObject;
        bot.AddComponent<AssignBotBall>();

        rdn = new GameObject("Random_DP_Names").AddComponent<Random_DP_Names>();
        rdn.Names = new[] { "Ava", "Ben" };
        rdn.ProfilePics = new[] { Scene.NewSprite(), Scene.NewSprite() };
        rdn.TotalDPs = 2;

        pmm = Scene.OnlineManager(sc, 3, 2, p =>
        {
            p.RDN = rdn;
            p.BallBot = bot;
            p.RandomWaits = new[] { 3 };
        });
        um = MatchUI();
        web = Scene.Connect(pmm);
    }

    // The match scene's UI_Manager. Loading_Manager looks it up in the frame the match scene comes
    // up, before a test can add that scene's objects, so it is made beforehand and kept across the
    // load. Its blank scripts stay inactive, the countdown is not built and its own Start does not
    // run: GameType is set as it would read it, and what the result panel uses is filled.
    static UI_Manager MatchUI()
    {
        UI_Manager UM = Scene.UI();
        UM.CD = null;
        UM.GameType = 1;
        foreach (Component c in new Component[] { UM.IC, UM.CA, UM.AH })
            Engine.Fill(c);
        UM.IC.ClickTimer = 1;
        UM.Panel_Result_MP.AddComponent<CanvasGroup>();
        Object.DontDestroyOnLoad(UM);
        return UM;
    }

    // What the match scene holds for the bot: chat, the tee, the recorded game and its player.
    PlayBot_GamePlay BuildMatchScene(out BotGamePlay recording, out ChatManager cm)
    {
        // Ball_Container's part: the player's ball kept from the menu.
        Ball_Container.Ball = GameObject.FindWithTag("Ball_1");

        GameObject chat = new GameObject("Chat");
        chat.SetActive(false);
        cm = chat.AddComponent<ChatManager>();
        cm.PMM = pmm;
        cm.ChatList = new[] { NewText("Hi"), NewText("Good luck"), NewText("Nice shot") };
        cm.MsgDurationOpponent = 3;
        cm.FadeSpeed = 1;
        BotChatManager bcm = cm.BCM = chat.AddComponent<BotChatManager>();
        bcm.CM = cm;
        bcm.WillRequest = new[] { false };
        bcm.WillRespond = new[] { true };
        bcm.DelaysRequest = new[] { 60 };
        bcm.DelaysResponse = new[] { 1 };
        bcm.RequestChatIndex = new[] { 0 };
        bcm.ResponseChatIndex = new[] { 2, 1, 0 };
        Engine.Fill(cm);
        chat.SetActive(true);

        GameObject level = new GameObject("Start_Game");
        level.AddComponent<PhotonView>();
        Start_Game sg = level.AddComponent<Start_Game>();
        sg.CM = cm;
        sg.SC = sc;
        sg.Start_Pos = new GameObject("startposition").transform;
        sg.Start_Pos.position = new Vector3(5, 0, 2);
        Engine.Fill(sg);

        recording = Recording();
        BotGameplayList bgl = new GameObject("BotGameplayList").AddComponent<BotGameplayList>();
        bgl.Bots = new[] { recording };
        bgl.LevelNumber = PlayerPrefs.GetInt("Selected_Level");

        GameObject bots = new GameObject("Bots");
        RecordBot_GamePlay rbgp = bots.AddComponent<RecordBot_GamePlay>();
        rbgp.enabled = false;
        rbgp.FPS = 10;
        RandomDelays rd = bots.AddComponent<RandomDelays>();
        rd.Delays = new[] { 1 };
        rd.TotalDelays = 1;
        PlayBot_GamePlay pb = bots.AddComponent<PlayBot_GamePlay>();
        pb.SG = sg;
        pb.RD = rd;
        pb.RBGP = rbgp;
        pb.UM = um;
        um.CM = cm;
        pb.LerpSpeed = 60;
        return pb;
    }

    // Two shots, the first ended by the end-of-shot marker, as RecordBot_GamePlay records them.
    static BotGamePlay Recording()
    {
        BotGamePlay bgp = new GameObject("BotGamePlay").AddComponent<BotGamePlay>();
        bgp.Positions = new List<Vector3> { new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), new Vector3(0, 0, 1.5f), Vector3.one * 80, new Vector3(0.5f, 0, 2), new Vector3(1, 0, 2.5f) };
        bgp.Rotations = new List<Vector3> { Vector3.zero, new Vector3(90, 0, 0), new Vector3(180, 0, 0), Vector3.one * 80, new Vector3(0, 90, 0), new Vector3(0, 180, 0) };
        bgp.TotalFrames = 6;
        bgp.TotalShots = 2;
        return bgp;
    }

    // Find Opponent: no open room, so the manager makes one and waits in it.
    void WaitInARoom()
    {
        Scene.WaitInARoom(pmm);
        Assert.True(PhotonNetwork.inRoom);
        Assert.True(pmm.isWaitingForBot);
    }

    [Fact]
    public void NoOpponentWithinTheWait_StartsABotMatch_TheBotReplaysItsRecording()
    {
        WaitInARoom();
        Engine.Run(2.9f);
        Assert.False(PhotonMultiplayerManager.isBotPlaying);
        Engine.Run(0.2f);

        // The wait is over: the bot comes in as the opponent.
        Assert.True(PhotonMultiplayerManager.isBotPlaying);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Loading, pmm.Status);
        Assert.Equal(rdn.Names[pmm.BotNameIndex], pmm.Name_Opponent);
        Assert.Equal(pmm.Name_Opponent, pmm.T_OpponentName.text);
        Engine.Run(1.1f);
        Assert.Same(rdn.ProfilePics[pmm.BotNameIndex], pmm.Im_Opponent.sprite);
        Assert.Equal(pmm.BotFlag, PlayerPrefs.GetInt("OpponentFlag"));
        Assert.InRange(PlayerPrefs.GetInt("Selected_Level"), 11, 25);

        // The match level loads as for a real opponent, outside the room.
        for (int frame = 0; frame < 300 && SceneManager.GetActiveScene().buildIndex != 4; frame++)
            Engine.Step();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.False(PhotonNetwork.inRoom);
        Assert.True(PhotonNetwork.connected);
        GameObject player = GameObject.Find("Ball_Player");
        GameObject bot = GameObject.Find("Ball_Opponent");
        Assert.Equal("Ball_1", player.tag);
        Assert.Equal("Ball_2", bot.tag);
        Assert.Same(bot, Ball_Container.Ball_Opponent);
        Assert.Same(sc.TexturesBall[pmm.BotSkin], bot.GetComponent<Renderer>().material.mainTexture);
        // With no opponent to wait for, the match starts at once.
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Playing, pmm.Status);

        PlayBot_GamePlay pb = BuildMatchScene(out BotGamePlay recording, out ChatManager cm);
        Engine.Run(1.1f);
        Assert.False(pmm.LM.Loading_Screen.activeSelf);
        Assert.False(player.GetComponent<Rigidbody>().isKinematic);

        // The bot answers the player's chat.
        Assert.True(cm.BCM.enabled);
        cm.SendMessageToOpponent(1);
        Engine.Run(1.1f);
        Assert.Equal("Good luck", cm.T_OpponentMessage.text);

        // The bot ball moves through its recorded frames from the tee.
        List<Vector3> seen = new List<Vector3>();
        for (int frame = 0; frame < 600 && !(pb.CurrentFrameIndex >= recording.TotalFrames && !pb.isPlayStarted); frame++)
        {
            Engine.Step();
            seen.Add(bot.transform.localPosition);
        }
        Assert.Same(pb.SG.Start_Pos, bot.transform.parent);
        foreach (Vector3 p in recording.Positions.Where(p => p.y != 80))
            Assert.Contains(seen, s => Vector3.Distance(s, p) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(6, 0, 4.5f), bot.transform.position) < 0.001f);

        // The bot finished first: with the internet on, the player gets the failed panel.
        Engine.Step();
        Assert.True(um.Panel_Result_MP.activeSelf);
        Assert.True(um.HeaderLose.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OpponentJoiningWithinTheWait_GivesANormalMatch()
    {
        WaitInARoom();
        Engine.Run(2f);
        PhotonServer.OpponentJoins("rival");
        Engine.Step();
        Assert.False(pmm.isWaitingForBot);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Loading, pmm.Status);

        // Past the bot's wait and the start of the match.
        Engine.Run(5.5f);
        Assert.False(PhotonMultiplayerManager.isBotPlaying);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.True(PhotonNetwork.inRoom);
        Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        Assert.True(GameObject.Find("Ball_Player").GetComponent<PhotonView>().isMine);
        Assert.Null(GameObject.Find("Ball_Opponent"));
        Assert.Contains(PhotonServer.SentRpcs, r => r.Method == "OnOpponentsLevelLoaded");
        // The match waits for the opponent's level.
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Loading, pmm.Status);
        Assert.Empty(Engine.Errors);
    }
}
