// Stand-in for Photon PUN classic: the game server, run in-process for this one client, and the stand-in-only API that plays the opponent
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonServer
{
    public sealed class SentRpc
    {
        public PhotonView View;
        public string Method;
        public PhotonTargets Target;
        public object[] Args;

        public override string ToString() { return Method + "(" + string.Join(", ", Args) + ") -> " + Target; }
    }

    public sealed class SentStream
    {
        public PhotonView View;
        public object[] Values;
    }

    enum ClientState { Disconnected, Connecting, ConnectedToMaster, Joining, Joined, Leaving }

    public const float SendInterval = 0.1f;

    static ClientState state;
    static bool networkOn;
    static int epoch;
    static bool everConnected;
    static int roomCounter;
    static float nextSendTime;
    static Room current;
    static PhotonPlayer local;
    static readonly List<Room> rooms = new List<Room>();
    static readonly Queue<Action> pending = new Queue<Action>();
    static readonly List<SentRpc> sentRpcs = new List<SentRpc>();
    static readonly List<SentStream> sentStreams = new List<SentStream>();
    static readonly List<GameObject> spawned = new List<GameObject>();

    internal static bool instantiating;
    internal static int instantiatingOwnerId;

    static PhotonServer()
    {
        Clear();
        Engine.FrameStarted += OnFrameStarted;
        Engine.Resetting += Clear;
    }

    static void Clear()
    {
        state = ClientState.Disconnected;
        networkOn = true;
        epoch++;
        everConnected = false;
        roomCounter = 0;
        nextSendTime = 0f;
        current = null;
        local = new PhotonPlayer(Guid.NewGuid().ToString());
        rooms.Clear();
        pending.Clear();
        sentRpcs.Clear();
        sentStreams.Clear();
        spawned.Clear();
        instantiating = false;
        instantiatingOwnerId = 0;
        // Ping is a fixed, settable number here, 50 after each reset, where PUN measures the round
        // trip to the server.
        Ping = 50;
    }

    // ---- Stand-in-only API (host and tests) ----

    /// <summary>false: connects fail and a connected client is disconnected (OnDisconnectedFromPhoton).</summary>
    public static bool NetworkOn
    {
        get { return networkOn; }
        set
        {
            networkOn = value;
            if (!value && state != ClientState.Disconnected) DropConnection();
        }
    }

    /// <summary>What PhotonNetwork.GetPing() answers while connected.</summary>
    public static int Ping { get; set; }

    /// <summary>The RPCs this client sent to other players, oldest first.</summary>
    public static IReadOnlyList<SentRpc> SentRpcs { get { return sentRpcs; } }

    /// <summary>The values this client's observed views streamed to the other player, oldest first.</summary>
    public static IReadOnlyList<SentStream> SentStreams { get { return sentStreams; } }

    /// <summary>An opponent opens a visible room that JoinRandomRoom or JoinRoom(name) finds; the opponent is its master.</summary>
    public static Room OpenRoom(string name, string opponentUserId = "Opponent")
    {
        if (FindRoom(name) != null) throw new InvalidOperationException("PhotonServer: a room named '" + name + "' already exists");
        Room r = new Room(name, new RoomOptions { MaxPlayers = 2 });
        r.opponent = new PhotonPlayer(opponentUserId);
        rooms.Add(r);
        return r;
    }

    /// <summary>An opponent joins the client's room: PlayerCount 2 now, OnPhotonPlayerConnected on the next frame.</summary>
    public static PhotonPlayer OpponentJoins(string userId = "Opponent")
    {
        Room r = RequireRoom();
        if (r.opponent != null) throw new InvalidOperationException("PhotonServer: the room already has an opponent");
        if (!r.IsOpen) throw new InvalidOperationException("PhotonServer: the room is closed");
        PhotonPlayer p = new PhotonPlayer(userId);
        r.opponent = p;
        Later(r, () => Engine.SendToAll("OnPhotonPlayerConnected", p));
        return p;
    }

    /// <summary>The opponent leaves: PlayerCount 1 and this client becomes master now; its objects go and OnPhotonPlayerDisconnected comes on the next frame.</summary>
    public static void OpponentLeaves()
    {
        Room r = RequireRoom();
        PhotonPlayer p = r.opponent;
        if (p == null) throw new InvalidOperationException("PhotonServer: the room has no opponent");
        r.opponent = null;
        // The client becomes master without an OnMasterClientSwitched message, which PUN sends
        // when a master that was the opponent leaves.
        r.masterIsLocal = true;
        Later(r, () =>
        {
            foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>())
                if (v.ownerId == p.ID) UnityEngine.Object.Destroy(v.gameObject);
            Engine.SendToAll("OnPhotonPlayerDisconnected", p);
        });
    }

    /// <summary>The opponent network-instantiates a prefab: this client gets a copy whose PhotonView the opponent owns (isMine false).</summary>
    public static GameObject OpponentInstantiates(string prefabName, Vector3 position, Quaternion rotation)
    {
        Room r = RequireOpponent();
        return Spawn(prefabName, position, rotation, r.opponent);
    }

    /// <summary>The opponent calls an RPC: on the next frame the [PunRPC] method runs on the view that has it (the opponent's views first, then scene views, then this client's).</summary>
    public static void OpponentSendsRpc(string method, params object[] args)
    {
        RequireOpponent();
        args = args ?? new object[0];
        PhotonView target = null;
        int best = int.MaxValue;
        foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>())
        {
            if (!v.HasRpc(method, args)) continue;
            int rank = v.ownerId == 0 ? 1 : (v.ownerId == local.ID ? 2 : 0);
            if (rank < best) { best = rank; target = v; }
        }
        if (target == null) throw new InvalidOperationException("PhotonServer: no PhotonView has a [PunRPC] method " + method + " taking " + args.Length + " parameter(s)");
        OpponentSendsRpc(target, method, args);
    }

    /// <summary>The opponent calls an RPC on the given view: on the next frame its [PunRPC] method runs.</summary>
    public static void OpponentSendsRpc(PhotonView view, string method, params object[] args)
    {
        Room r = RequireOpponent();
        args = args ?? new object[0];
        Later(r, () => { if (view) view.InvokeRpc(method, args); });
    }

    /// <summary>The opponent's serialized state arrives: on the next frame OnPhotonSerializeView reads these values on every view this client does not own.</summary>
    public static void OpponentSendsStream(params object[] values)
    {
        Room r = RequireOpponent();
        List<PhotonView> targets = new List<PhotonView>();
        foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>())
            if (!v.isMine && v.Observers().Count > 0) targets.Add(v);
        if (targets.Count == 0) throw new InvalidOperationException("PhotonServer: no view that this client does not own observes OnPhotonSerializeView");
        foreach (PhotonView v in targets) OpponentSendsStream(v, values);
    }

    /// <summary>The opponent's serialized state for one view: on the next frame its OnPhotonSerializeView reads these values.</summary>
    public static void OpponentSendsStream(PhotonView view, params object[] values)
    {
        Room r = RequireOpponent();
        object[] copy = (object[])(values ?? new object[0]).Clone();
        Later(r, () => { if (view) view.Serialize(new PhotonStream(false, copy)); });
    }

    // ---- Client side (called by PhotonNetwork) ----

    internal static PhotonPlayer LocalPlayer { get { return local; } }

    internal static Room CurrentRoom { get { return current; } }

    internal static bool Connected
    {
        get { return state == ClientState.ConnectedToMaster || state == ClientState.Joining || state == ClientState.Joined || state == ClientState.Leaving; }
    }

    internal static bool InRoom { get { return state == ClientState.Joined; } }

    internal static bool Connect(CloudRegionCode region, string gameVersion)
    {
        if (state != ClientState.Disconnected) return false;
        everConnected = true;
        state = ClientState.Connecting;
        ClientLater(() =>
        {
            // Only OnDisconnectedFromPhoton is sent on a failed connect; PUN sends
            // OnFailedToConnectToPhoton before it.
            if (!networkOn)
            {
                state = ClientState.Disconnected;
                Engine.SendToAll("OnDisconnectedFromPhoton");
                return;
            }
            // Only OnConnectedToMaster is sent here; PUN sends OnConnectedToPhoton first and, with
            // autoJoinLobby on, OnJoinedLobby instead of OnConnectedToMaster.
            state = ClientState.ConnectedToMaster;
            Engine.SendToAll("OnConnectedToMaster");
        });
        return true;
    }

    internal static bool Reconnect()
    {
        if (!everConnected) return false;
        // The first connect's region and version are not kept: a reconnect passes the us region
        // and a null version, both of which Connect ignores.
        return Connect(CloudRegionCode.us, null);
    }

    internal static void Disconnect()
    {
        if (state == ClientState.Disconnected) return;
        DropConnection();
    }

    internal static bool JoinRandomRoom()
    {
        if (state != ClientState.ConnectedToMaster) return false;
        state = ClientState.Joining;
        ClientLater(() =>
        {
            Room found = null;
            foreach (Room r in rooms)
                if (r.IsOpen && r.IsVisible && !r.IsFull && !r.localIn) { found = r; break; }
            if (found == null)
            {
                state = ClientState.ConnectedToMaster;
                Engine.SendToAll("OnPhotonRandomJoinFailed", new object[] { new object[] { (short)32760, "No match found" } });
                return;
            }
            Enter(found);
            Engine.SendToAll("OnJoinedRoom");
        });
        return true;
    }

    internal static bool JoinRoom(string name)
    {
        if (state != ClientState.ConnectedToMaster) return false;
        state = ClientState.Joining;
        ClientLater(() =>
        {
            Room found = FindRoom(name);
            if (found == null || !found.IsOpen || found.IsFull)
            {
                state = ClientState.ConnectedToMaster;
                string why = found == null ? "Game does not exist" : (found.IsFull ? "Game full" : "Game closed");
                Engine.SendToAll("OnPhotonJoinRoomFailed", new object[] { new object[] { (short)(found == null ? 32758 : 32765), why } });
                return;
            }
            Enter(found);
            Engine.SendToAll("OnJoinedRoom");
        });
        return true;
    }

    internal static bool CreateRoom(string name, RoomOptions options)
    {
        if (state != ClientState.ConnectedToMaster) return false;
        state = ClientState.Joining;
        ClientLater(() =>
        {
            // A missing name gets a local counter and a short GUID prefix here, where the Photon
            // server would assign a GUID name.
            string roomName = string.IsNullOrEmpty(name) ? "Room-" + (++roomCounter) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) : name;
            if (FindRoom(roomName) != null)
            {
                state = ClientState.ConnectedToMaster;
                Engine.SendToAll("OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with the specified id already exist." } });
                return;
            }
            Room r = new Room(roomName, options);
            rooms.Add(r);
            Enter(r);
            r.masterIsLocal = true;
            Engine.SendToAll("OnCreatedRoom");
            Engine.SendToAll("OnJoinedRoom");
        });
        return true;
    }

    internal static bool LeaveRoom()
    {
        if (state != ClientState.Joined) return false;
        ExitRoom();
        state = ClientState.Leaving;
        ClientLater(() =>
        {
            state = ClientState.ConnectedToMaster;
            Engine.SendToAll("OnLeftRoom");
            Engine.SendToAll("OnConnectedToMaster");
        });
        return true;
    }

    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
            return null;
        }
        int ownerId = owner == null ? 0 : owner.ID;
        PhotonView[] prefabViews = prefab.GetComponentsInChildren<PhotonView>(true);
        int[] before = new int[prefabViews.Length];
        for (int i = 0; i < prefabViews.Length; i++) { before[i] = prefabViews[i].ownerId; prefabViews[i].ownerId = ownerId; }
        instantiating = true;
        instantiatingOwnerId = ownerId;
        GameObject go;
        try
        {
            go = UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
        finally
        {
            instantiating = false;
            instantiatingOwnerId = 0;
            for (int i = 0; i < prefabViews.Length; i++) prefabViews[i].ownerId = before[i];
        }
        // A copy without a PhotonView gets one added here; PUN refuses to instantiate a prefab
        // that has none.
        if (go.GetComponent<PhotonView>() == null) go.AddComponent<PhotonView>();
        foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>(true)) v.ownerId = ownerId;
        spawned.Add(go);
        return go;
    }

    internal static void Despawn(GameObject go)
    {
        spawned.Remove(go);
        UnityEngine.Object.Destroy(go);
    }

    internal static void RecordRpc(PhotonView view, string method, PhotonTargets target, object[] args)
    {
        sentRpcs.Add(new SentRpc { View = view, Method = method, Target = target, Args = (object[])args.Clone() });
    }

    // ---- Internals ----

    static void OnFrameStarted()
    {
        int n = pending.Count;
        for (int i = 0; i < n && pending.Count > 0; i++) pending.Dequeue()();

        if (Time.time < nextSendTime) return;
        nextSendTime = Time.time + SendInterval;
        if (state != ClientState.Joined || current.opponent == null) return;
        foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>())
        {
            if (!v.isMine || v.Observers().Count == 0) continue;
            PhotonStream s = new PhotonStream(true, null);
            v.Serialize(s);
            if (s.values.Count > 0) sentStreams.Add(new SentStream { View = v, Values = s.values.ToArray() });
        }
    }

    // A reply to one of the client's own requests; dropped if the connection went away meanwhile.
    static void ClientLater(Action a)
    {
        int e = epoch;
        pending.Enqueue(() => { if (e == epoch) a(); });
    }

    // A message from the opponent; dropped if the client is no longer in that room.
    static void Later(Room r, Action a)
    {
        pending.Enqueue(() => { if (state == ClientState.Joined && current == r) a(); });
    }

    static Room RequireRoom()
    {
        if (state != ClientState.Joined) throw new InvalidOperationException("PhotonServer: the client is not in a room");
        return current;
    }

    static Room RequireOpponent()
    {
        Room r = RequireRoom();
        if (r.opponent == null) throw new InvalidOperationException("PhotonServer: the client's room has no opponent");
        return r;
    }

    static Room FindRoom(string name)
    {
        foreach (Room r in rooms) if (r.Name == name) return r;
        return null;
    }

    static void Enter(Room r)
    {
        r.localIn = true;
        r.masterIsLocal = r.opponent == null;
        current = r;
        state = ClientState.Joined;
    }

    static void ExitRoom()
    {
        if (current == null) return;
        current.localIn = false;
        current.masterIsLocal = false;
        if (current.opponent == null) rooms.Remove(current);
        foreach (GameObject go in spawned.ToArray())
            if (go) UnityEngine.Object.Destroy(go);
        spawned.Clear();
    }

    static void DropConnection()
    {
        if (state == ClientState.Joined || state == ClientState.Leaving) ExitRoom();
        state = ClientState.Disconnected;
        epoch++;
        pending.Enqueue(() => Engine.SendToAll("OnDisconnectedFromPhoton"));
    }
}
