/*
 * Gets the client onto the Photon cloud and keeps it there. Start checks that a plain web request
 * succeeds, retrying every half second while it fails, then connects to the fixed us region.
 * Status records the state the next OnConnectedToMaster arrives in, so the callback can tell
 * PhotonMultiplayerManager whether this was a first connection or a reconnect. After a disconnect
 * the same web check loops until it passes and then calls PhotonNetwork.Reconnect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhotonPingCalculator : MonoBehaviour
{

    public PhotonMultiplayerManager PMM;
    public ProcessStatus Status;

    /// <summary>
    /// CalculationDone is the default value, so a fresh component counts as not yet connected.
    /// </summary>
    public enum ProcessStatus
    {
        CalculationDone,
        ConnectedToBest,
        Disconnected,
        NoNetwork
    }



    // Use this for initialization
    void Start()
    {
        CheckInternet_ToConnectToBest();
    }


  


    /// <summary>
    /// If Status is already ConnectedToBest, no branch matches and PMM is not told.
    /// </summary>
    void OnConnectedToMaster()
    {
        if (Status == ProcessStatus.CalculationDone)
        {
            Status = ProcessStatus.ConnectedToBest;
            print("Connected To Server");
            if (PMM)
                PMM.OnPingCalculationDone();


        }
        else if (Status == ProcessStatus.Disconnected)
        {
            Status = ProcessStatus.ConnectedToBest;
            print("ReConnected To Server");
            if (PMM)
                PMM.OnReConnected();


        }
        else if (Status == ProcessStatus.NoNetwork)
        {
            Status = ProcessStatus.ConnectedToBest;
            print("Re-Connected");
            if (PMM)
                PMM.OnPingCalculationDone();
        }



    }
    void OnDisconnectedFromPhoton()
    {
        Status = ProcessStatus.Disconnected;
        KeepCheckingForConnection();

    }



    void CheckInternet_ToConnectToBest()
    {
        StartCoroutine(CheckInternet_ToConnectToBestRegion());
    }

    void ConnectToBestRegion()
    {
        PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "MultiPlayer_v12");
    }

    IEnumerator CheckInternet_ToConnectToBestRegion()
    {
        WWW w = new WWW("http://www.google.com");
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            ConnectToBestRegion();
           
        }
        else
        {
           
            // Invoke calls by method name, so renaming CheckInternet_ToConnectToBest stops the
            // retry loop.
            Invoke("CheckInternet_ToConnectToBest", 0.5f);
            Status = ProcessStatus.NoNetwork;
        }

    }

    void KeepCheckingForConnection()
    {

        StartCoroutine(KeepCheckingConnection());
    }

    IEnumerator KeepCheckingConnection()
    {
        WWW w = new WWW("http://www.google.com");
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            
            PhotonNetwork.Reconnect();
        }
        else
        {
            Invoke("KeepCheckingForConnection", 0.5f);
        }

    }
}
