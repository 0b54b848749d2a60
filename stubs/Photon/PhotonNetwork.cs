// Stand-in for Photon PUN classic: PhotonNetwork, the client's entry points (served by PhotonServer in-process)
using UnityEngine;

public static class PhotonNetwork
{
    public static bool connected { get { return PhotonServer.Connected; } }

    public static bool inRoom { get { return PhotonServer.InRoom; } }

    public static bool isMasterClient { get { return PhotonServer.InRoom && PhotonServer.CurrentRoom.masterIsLocal; } }

    public static PhotonPlayer player { get { return PhotonServer.LocalPlayer; } }

    public static Room room { get { return PhotonServer.InRoom ? PhotonServer.CurrentRoom : null; } }

    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        return PhotonServer.Connect(region, gameVersion);
    }

    public static bool Reconnect()
    {
        return PhotonServer.Reconnect();
    }

    public static void Disconnect()
    {
        PhotonServer.Disconnect();
    }

    public static int GetPing()
    {
        return PhotonServer.Connected ? PhotonServer.Ping : 0;
    }

    public static bool JoinRandomRoom()
    {
        return PhotonServer.JoinRandomRoom();
    }

    public static bool JoinRoom(string roomName)
    {
        return PhotonServer.JoinRoom(roomName);
    }

    /// <summary>
    /// The lobby is ignored; PUN would list the room in that lobby.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        return PhotonServer.CreateRoom(roomName, roomOptions);
    }

    /// <summary>
    /// becomeInactive is ignored here.
    /// </summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        return PhotonServer.LeaveRoom();
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (!PhotonServer.InRoom)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room.");
            return null;
        }
        return PhotonServer.Spawn(prefabName, position, rotation, player);
    }

    /// <summary>
    /// Both group and data are dropped here; PUN would pass data on as the view's instantiation
    /// data.
    /// </summary>
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (!isMasterClient)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
            return null;
        }
        return PhotonServer.Spawn(prefabName, position, rotation, null);
    }

    public static void Destroy(GameObject targetGo)
    {
        if (!targetGo) return;
        PhotonView view = targetGo.GetComponent<PhotonView>();
        if (view != null && !view.isMine)
        {
            Debug.LogError("Failed to 'network-remove' GameObject. Client is not the owner: " + targetGo.name);
            return;
        }
        PhotonServer.Despawn(targetGo);
    }
}
