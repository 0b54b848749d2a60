/*
 * Runs the online match flow against the in-process PhotonServer, with LocalWeb answering the
 * internet probes. It covers finding or creating a room, the opponent joining, the master choosing
 * a level, ball spawning, the opponent's skin and stream, disconnects, reconnects and the region
 * ping scan. The helpers build on each other in order: BuildScene sets up the managers and
 * connects, FindOpponent starts the room search, and MatchInProgress adds the opponent and the
 * match scene. The constructor and Dispose clear the static opponent ball and sync flag, and
 * Dispose also closes the LocalWeb.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PhotonTests : System.IDisposable
{
    PhotonMultiplayerManager pmm;
    PhotonPingCalculator ppc;
    Skins_Container sc;
    /// <summary>
    /// The local web server the probes reach. A test replaces it when it brings the internet back,
    /// and Dispose closes it.
    /// </summary>
    LocalWeb web;

    public PhotonTests()
    {
        Engine.Reset();
        // Both are statics that later tests would otherwise inherit, so they are cleared on the
        // way in and again in Dispose.
        Ball_Container.Ball_Opponent = null;
        SyncBall.isStarted = false;
        PlayerPrefs.SetInt("GameType", 1);
    }

    public void Dispose()
    {
        web?.Dispose();
        Ball_Container.Ball_Opponent = null;
        SyncBall.isStarted = false;
    }

    // The menu scene's multiplayer objects: the ping calculator and the manager live beside the
    // Loading_Manager, which keeps them across scene loads.
    void BuildScene()
    {
        Scene.Translations();
        new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>();

        sc = new GameObject("Skins_Container").AddComponent<Skins_Container>();
        // Four skins with golf and sports meshes alternating, so skin 1 resolves to MeshSports and
        // TexturesBall[1], as the skin test checks.
        sc.TexturesBall = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
        sc.meshType = new[] { Skins_Container.MeshType.MeshGolf, Skins_Container.MeshType.MeshSports, Skins_Container.MeshType.MeshGolf, Skins_Container.MeshType.MeshSports };
        sc.MeshGolf = new Mesh();
        sc.MeshSports = new Mesh();
        Object.DontDestroyOnLoad(sc);
        Scene.BallPrefab("Ball_1_Prefab", sc).UpdateSpeed = 1f;

        pmm = Scene.OnlineManager(sc, 1, 2);
        ppc = pmm.GetComponent<PhotonPingCalculator>();
        // Connect returns the LocalWeb it started. Keeping it lets a test take the internet away
        // and lets Dispose close it.
        web = Scene.Connect(pmm);
        Assert.True(PhotonNetwork.connected);
    }

    // Find Opponent: the internet probe passes and the manager looks for a room.
    void FindOpponent()
    {
        pmm.Function_JoinOrCreateRoomAdvance();
        // A short run lets the probe's answer come back and the search move on before its status
        // is read.
        Engine.Run(0.04f);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.ConnectingToRoom, pmm.Status);
    }

    // A room made by this client and joined by the opponent, the match scene loaded, both balls
    // spawned and the match on (the status Loading_Manager sets once both sides have loaded).
    GameObject MatchInProgress()
    {
        BuildScene();
        FindOpponent();
        // Two frames take this client into its new room. The opponent then joins, and 5 s covers
        // the load of the match scene at build index 4.
        Engine.Step();
        Engine.Step();
        PhotonServer.OpponentJoins();
        Engine.Step();
        Engine.Run(5f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        GameObject opponentBall = PhotonServer.OpponentInstantiates("Ball_1_Prefab", Vector3.zero, Quaternion.identity);
        pmm.Status = PhotonMultiplayerManager.MultiplayerStatus.Playing;
        Engine.Step();
        Assert.True(pmm.IsOpponentConnected);
        return opponentBall;
    }

    static PhotonServer.SentRpc LastSent(string method)
    {
        // Last throws when no call matches, so a missing RPC fails the test rather than yielding a
        // default.
        return PhotonServer.SentRpcs.Last(r => r.Method == method);
    }

    [Fact]
    public void NoOpenRoom_CreatesRoom_OpponentJoins_MatchSceneLoads()
    {
        BuildScene();
        FindOpponent();
        Engine.Step();
        Engine.Step();

        // No room was open, so this client created one: it is master and the only player.
        Assert.True(PhotonNetwork.inRoom);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.True(pmm.isMaster);
        Assert.Equal(1, PhotonNetwork.room.PlayerCount);
        Assert.Equal(PhotonNetwork.room.Name, pmm.CurrentRoomName);
        Assert.Equal(PhotonNetwork.player.UserId, pmm.CurrentPlayerID);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.WaitingForOpponent, pmm.Status);

        // A second player fills the room. The status moves to Loading, the room is hidden from the
        // search, and this client's details go to the others.
        PhotonServer.OpponentJoins("rival");
        Engine.Step();
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Loading, pmm.Status);
        Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        Assert.False(PhotonNetwork.room.IsVisible);
        Assert.Equal(PhotonTargets.Others, LastSent("OnOpponentDetailReceived").Target);

        // The opponent's details reach the master, which picks a level both players have.
        PhotonServer.OpponentSendsRpc("OnOpponentDetailReceived", "Rival", "", 18, 2);
        Engine.Step();
        Assert.Equal("Rival", pmm.Name_Opponent);
        Assert.Equal(2, PlayerPrefs.GetInt("OpponentFlag"));
        int level = (int)LastSent("SyncLevelIndex").Args[0];
        Assert.InRange(level, 11, 18);
        Assert.Equal(level, PlayerPrefs.GetInt("Selected_Level"));

        Engine.Run(5f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        GameObject ball = GameObject.Find("Ball_Player");
        Assert.NotNull(ball);
        Assert.True(ball.GetComponent<PhotonView>().isMine);
        Assert.Equal(PhotonTargets.Others, LastSent("OnOpponentsLevelLoaded").Target);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FindOpponent_WhileTheServerIsUnreachable_WaitsWithBackShown_ThenMakesARoomOnceConnected()
    {
        BuildScene();
        // With the server unreachable before the search starts, the manager waits for a ping and
        // shows the back button instead of looking for a room.
        PhotonServer.NetworkOn = false;
        Engine.Step();
        pmm.Function_JoinOrCreateRoomAdvance();
        Engine.Run(0.04f);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.WaitingForPing, pmm.Status);
        Assert.True(pmm.ButtonBack.activeSelf);

        PhotonServer.NetworkOn = true;
        // Once the network returns, 1.5 s is enough for the client to connect and, finding no
        // room, create one.
        Engine.Run(1.5f);
        Assert.True(PhotonNetwork.inRoom);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.WaitingForOpponent, pmm.Status);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RegionScan_SavesTheRegionWithTheLowestPing_NotOneThatFailedToConnect()
    {
        web = new LocalWeb();
        PhotonServer.Ping = 120;
        PhotonAllPings pings = Scene.Build<PhotonAllPings>(p =>
        {
            p.PhotonRegions = new List<CloudRegionCode> { CloudRegionCode.eu, CloudRegionCode.us };
            p.PingCounts = new List<int> { 0, 0 };
        });
        // Steps up to 50 frames until the first region, eu, has measured the server's 120. The
        // network then goes off, so us never connects and cannot count as lower.
        for (int frame = 0; frame < 50 && pings.PingCounts[0] != 120; frame++)
            Engine.Step();
        PhotonServer.NetworkOn = false;
        Engine.Run(0.1f);

        Assert.Equal(PhotonAllPings.ProcessStatus.Done, pings.Status);
        Assert.Equal(CloudRegionCode.eu, pings.LowestPingRegion);
        Assert.Equal(0, PlayerPrefs.GetInt("BestPingRegion", -1));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OpponentSkinAndStream_ReachTheOpponentsBall()
    {
        BuildScene();
        // An open room named duel exists, so the search joins it: this client is not master and
        // moves straight to Loading.
        PhotonServer.OpenRoom("duel");
        FindOpponent();
        Engine.Step();
        Assert.True(PhotonNetwork.inRoom);
        Assert.Equal("duel", PhotonNetwork.room.Name);
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Loading, pmm.Status);

        // An object the opponent instantiates is not owned by this client. It is renamed
        // Ball_Opponent and stored in the static the tests reset.
        GameObject opponentBall = PhotonServer.OpponentInstantiates("Ball_1_Prefab", Vector3.zero, Quaternion.identity);
        Assert.False(opponentBall.GetComponent<PhotonView>().isMine);
        Assert.Equal("Ball_Opponent", opponentBall.name);
        Assert.Same(opponentBall, Ball_Container.Ball_Opponent);

        // The skin RPC is taken by a Start_Game component on a PhotonView object, and that
        // component reads meshes and textures from sc.
        GameObject level = new GameObject("Start_Game");
        level.AddComponent<PhotonView>();
        level.AddComponent<Start_Game>().SC = sc;
        PhotonServer.OpponentSendsRpc("ApplySkinToOpponentBall", 1);
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("OpponentSkin"));
        Assert.Same(sc.MeshSports, opponentBall.GetComponent<MeshFilter>().mesh);
        Assert.Same(sc.TexturesBall[1], opponentBall.GetComponent<Renderer>().material.mainTexture);

        // Once syncing has started, the opponent's streamed position moves its ball here.
        SyncBall.isStarted = true;
        PhotonServer.OpponentSendsStream(new Vector3(1, 2, 3), Quaternion.identity);
        Engine.Step();
        Assert.Equal(new Vector3(1, 2, 3), opponentBall.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OpponentLeavesMidMatch_GraceRunsOut_RoomIsLeft()
    {
        GameObject opponentBall = MatchInProgress();
        Room room = PhotonNetwork.room;

        RematchButton rb = Engine.Fill(Scene.Inactive<RematchButton>());
        Engine.Fill(rb.SS);
        rb.gameObject.SetActive(true);
        Engine.Step();
        Assert.True(rb.CG.interactable);

        PhotonServer.OpponentLeaves();
        Engine.Step();
        Assert.False(pmm.IsOpponentConnected);
        Assert.Equal(1, PhotonNetwork.room.PlayerCount);
        Assert.True(PhotonNetwork.isMasterClient);
        // Unity's overloaded bool check is false for a destroyed object, so the opponent's ball
        // went with its owner.
        Assert.False(opponentBall);
        Assert.False(rb.CG.interactable);
        Assert.Equal("Opponent Disconnected", rb.T_Status.text);

        // Eleven seconds lets the grace period end. The room is closed and left, while the server
        // connection stays and CurrentRoomName is emptied.
        Engine.Run(11f);
        Assert.False(PhotonNetwork.inRoom);
        Assert.False(room.IsOpen);
        Assert.True(PhotonNetwork.connected);
        Assert.Equal(PhotonMultiplayerManager.MultiplayerStatus.Playing, pmm.Status);
        Assert.Equal(string.Empty, pmm.CurrentRoomName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NetworkOff_DropsTheMatch_ConnectsFail_ThenRejoinsTheRoom()
    {
        BuildScene();
        FindOpponent();
        Engine.Step();
        Engine.Step();
        PhotonServer.OpponentJoins();
        Engine.Step();
        // The match is on, as StartGameNow and Loading_Manager leave it; the rejoin below spawns
        // the ball again, which in the menu scene needs no match scene objects.
        pmm.Status = PhotonMultiplayerManager.MultiplayerStatus.Playing;
        pmm.IsOpponentConnected = true;

        // Switching the network off drops the connection at once. The next frame shows the rematch
        // overlay, and the ping calculator reports Disconnected.
        PhotonServer.NetworkOn = false;
        Assert.False(PhotonNetwork.connected);
        Engine.Step();
        Assert.True(pmm.OverlayRematch.activeSelf);
        Assert.Equal(PhotonPingCalculator.ProcessStatus.Disconnected, ppc.Status);

        // The ping calculator's internet probe passes and it reconnects, which fails while the
        // network is off.
        Engine.Run(0.5f);
        Assert.False(PhotonNetwork.connected);
        Assert.Equal(PhotonPingCalculator.ProcessStatus.Disconnected, ppc.Status);
        // With the internet gone too, no reconnect restarts the quit timer: its 10 s run out and
        // the quit button shows.
        web.Dispose();
        Assert.False(pmm.ButtonQuit.activeSelf);
        Engine.Run(10.5f);
        Assert.True(pmm.ButtonQuit.activeSelf);

        // Back online, its reconnect lands in the same room, where the opponent still is.
        web = new LocalWeb();
        PhotonServer.NetworkOn = true;
        string roomName = pmm.CurrentRoomName;
        Engine.Run(0.6f);
        Assert.True(PhotonNetwork.inRoom);
        Assert.Equal(roomName, PhotonNetwork.room.Name);
        Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        // The last RPC sent after rejoining is the status request to the opponent.
        Assert.Equal("OnStatusRequestedByOpponent", PhotonServer.SentRpcs.Last().Method);
        Assert.False(pmm.ButtonQuit.activeSelf);
        Assert.True(GameObject.Find("Ball_Player").GetComponent<PhotonView>().isMine);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void InputToEvent_DragMovesOwnedClickAndDragObject()
    {
        BuildScene();
        FindOpponent();
        Engine.Step();
        Engine.Step();
        // InputToEvent sits on the main camera. The box's PhotonView is created by this client
        // while it is in its room, so the box is owned here.
        InputToEvent itev = Camera.main.gameObject.AddComponent<InputToEvent>();
        GameObject box = new GameObject("Box");
        box.AddComponent<PhotonView>();
        box.AddComponent<ClickAndDrag>();
        Assert.True(box.GetComponent<PhotonView>().isMine);

        Engine.SetMouse(new Vector3(200, 300, 0), true);
        Engine.Step();
        Engine.SetMouse(new Vector3(300, 300, 0), true);
        Engine.Run(1f);
        Assert.True(itev.Dragging);
        // The mouse moved from x 200 to x 300 with the button held, giving a drag vector of (100,
        // 0). Releasing the button ends the drag.
        Assert.Equal(new Vector2(100, 0), itev.DragVector);
        Assert.True(box.transform.position.x > 0f);

        Engine.SetMouse(new Vector3(300, 300, 0), false);
        Engine.Step();
        Assert.False(itev.Dragging);
        Assert.Empty(Engine.Errors);
    }
}
