/*
 * Polls every 0.15 seconds from Start. Once connected in a room whose player count is not exactly
 * 2, it greys the button, disables the RematchButton component and stops itself; while not
 * connected or not in a room it keeps polling.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class RematchButtonStatus : MonoBehaviour
{

    public CanvasGroup CG;
    // Use this for initialization
    public bool isConnected;
    public bool isinRoom;
    void Start()
    {
        InvokeRepeating("CheckNow", 0, 0.15f);
    }

    void CheckNow()
    {
        if (PhotonNetwork.connected)
        {
            isConnected = true;
            if (PhotonNetwork.inRoom)
            {
                isinRoom = true;
                if (PhotonNetwork.room.PlayerCount != 2)
                {
                    GetComponent<RematchButton>().enabled = false;
                    CG.interactable = false;
                    CG.alpha = 0.6f;
                    enabled = false;
                    CancelInvoke("CheckNow");
                }
            }
        }

    }
}
