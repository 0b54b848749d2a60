/*
 * Finds the Photon region with the lowest ping and stores its index under BestPingRegion in
 * PlayerPrefs, so later runs skip the measurement. A web request first checks connectivity. The
 * code then connects to each region in PhotonRegions in turn, records the ping on reaching the
 * master, and disconnects. The disconnect callback moves on to the next region. After the last
 * region, the lowest reading is chosen and Status becomes Done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhotonAllPings : MonoBehaviour {

    public enum ProcessStatus : int
    {
        NoNetwork,
        Calculating,
        Done
    }

    public int CurrentRegion;
    public List<string> RegionNames;
    public List<CloudRegionCode> PhotonRegions;
    /// <summary>
    /// Indexed like PhotonRegions, so it needs at least as many entries.
    /// </summary>
    public List<int> PingCounts;


    public int BestPing = 10000;
    public int BestPingIndex;
    public CloudRegionCode LowestPingRegion;

    public bool ShowText;
    public bool StartTime;

    public ProcessStatus Status;

    private void Start()
    {
        if (PlayerPrefs.HasKey("BestPingRegion"))
        {
            ShowText = false;
            BestPingIndex = PlayerPrefs.GetInt("BestPingRegion");
            // The saved index must still be valid for the current PhotonRegions list.
            LowestPingRegion = PhotonRegions[BestPingIndex];
            Status = ProcessStatus.Done;
        }
        else
        {
            Status = ProcessStatus.Calculating;
            ShowText = true;
            StartCoroutine(CheckConnection());
        }
    }

    void ConnectToNextRegion()
    {
        // A region whose connection fails keeps this reading, so it is never chosen as the best.
        PingCounts[CurrentRegion] = int.MaxValue;
        PhotonNetwork.ConnectToRegion(PhotonRegions[CurrentRegion], "Multiplayer_1");
    }

    void OnConnectedToMaster()
    {
        PingCounts[CurrentRegion] = PhotonNetwork.GetPing();
        PhotonNetwork.Disconnect();
    }


    void OnDisconnectedFromPhoton()
    {
        // Disconnects outside the measurement are ignored.
        if(Status == ProcessStatus.Calculating)
        {
            CurrentRegion++;
            if (CurrentRegion < PhotonRegions.Count)
                ConnectToNextRegion();
            else
                CalculateBestRegion();
        }
    }



    void CalculateBestRegion()
    {
        // Example: readings 120, 80 and 95 pick index 1 with a ping of 80. Because BestPing starts
        // at 10000, if no reading is lower then nothing is saved and BestPingIndex keeps its old
        // value.
        for(int i = 0; i < PingCounts.Count; i++)
        {
            if(PingCounts[i] < BestPing)
            {
                BestPing = PingCounts[i];
                BestPingIndex = i;
                LowestPingRegion = PhotonRegions[BestPingIndex];
                PlayerPrefs.SetInt("BestPingRegion", BestPingIndex);
                PlayerPrefs.Save();
            }
        }
        Status = ProcessStatus.Done;
    }



    IEnumerator CheckConnection()
    {
        WWW w = new WWW("http://www.google.com");
        yield return w;
        if (string.IsNullOrEmpty(w.error))
            ConnectToNextRegion();
        else
            Status = ProcessStatus.NoNetwork;
    }
}
