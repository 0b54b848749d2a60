using UnityEngine;

public class Demo2DJumpAndRun : MonoBehaviour
{
	

	/// <summary>
	/// Instantiates some PrefabsForNetworkInstantiate more objects when joining a room.
	/// </summary>
	void OnJoinedRoom()
	{
		if (!PhotonNetwork.isMasterClient)
		{
			return;    // without a scene instantiation authority, we might clash on ViewIDs with the master client
		}

		// Six boxes in two columns at x -4.5 and 4.5, y 3.5 to 5.5; scene objects stay in the room
		// when this client leaves.
		PhotonNetwork.InstantiateSceneObject("Physics Box", new Vector3(-4.5f, 5.5f, 0), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject("Physics Box", new Vector3(-4.5f, 4.5f, 0), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject("Physics Box", new Vector3(-4.5f, 3.5f, 0), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject("Physics Box", new Vector3(4.5f, 5.5f, 0), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject("Physics Box", new Vector3(4.5f, 4.5f, 0), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject("Physics Box", new Vector3(4.5f, 3.5f, 0), Quaternion.identity, 0, null);
	}
}
