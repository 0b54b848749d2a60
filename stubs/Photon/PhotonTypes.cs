// Stand-in for Photon PUN classic: players, rooms, room options, lobbies, regions, RPC attribute and streams
using System;
using System.Collections.Generic;

/// <summary>
/// Only eu and us exist here, while the PUN classic region enum also lists others such as asia and
/// jp.
/// </summary>
public enum CloudRegionCode
{
    eu,
    us
}

public enum LobbyType
{
    Default
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    AllViaServer,
    AllBufferedViaServer
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class PhotonPlayer
{
    static int lastId;

    internal PhotonPlayer(string userId)
    {
        ID = ++lastId;
        UserId = userId;
    }

    // Unique per player object; PhotonView keeps this number, not the reference, since Instantiate deep-copies stand-in types.
    internal int ID { get; private set; }

    public string UserId { get; internal set; }

    public override string ToString()
    {
        return "PhotonPlayer " + UserId;
    }
}

public class RoomOptions
{
    public bool IsOpen { get; set; } = true;
    public bool IsVisible { get; set; } = true;
    public byte MaxPlayers { get; set; }
}

public class TypedLobby
{
    public LobbyType Type { get; set; }
}

public class Room
{
    internal PhotonPlayer opponent;
    internal bool localIn;
    internal bool masterIsLocal;

    internal Room(string name, RoomOptions options)
    {
        Name = name;
        if (options != null)
        {
            IsOpen = options.IsOpen;
            IsVisible = options.IsVisible;
            MaxPlayers = options.MaxPlayers;
        }
        else
        {
            IsOpen = true;
            IsVisible = true;
        }
    }

    public string Name { get; private set; }
    public bool IsOpen { get; set; }
    public bool IsVisible { get; set; }
    public int MaxPlayers { get; private set; }

    /// <summary>
    /// Counts only the local player and one opponent, so it never exceeds two, unlike PUN, which
    /// counts every player in the room.
    /// </summary>
    public int PlayerCount
    {
        get { return (localIn ? 1 : 0) + (opponent != null ? 1 : 0); }
    }

    internal bool IsFull
    {
        get { return MaxPlayers > 0 && PlayerCount >= MaxPlayers; }
    }

    public override string ToString()
    {
        return "Room " + Name + " (" + PlayerCount + " players)";
    }
}

public struct PhotonMessageInfo
{
}

public class PhotonStream
{
    internal readonly List<object> values;
    int readIndex;

    internal PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        values = incoming == null ? new List<object>() : new List<object>(incoming);
    }

    public bool isWriting { get; private set; }

    public void SendNext(object obj)
    {
        if (!isWriting) throw new InvalidOperationException("PhotonStream: SendNext on a reading stream");
        values.Add(obj);
    }

    public object ReceiveNext()
    {
        if (isWriting) throw new InvalidOperationException("PhotonStream: ReceiveNext on a writing stream");
        if (readIndex >= values.Count) throw new InvalidOperationException("PhotonStream: no more values to read (" + values.Count + " were sent)");
        return values[readIndex++];
    }
}
