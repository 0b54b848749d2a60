/*
 * Logs a Rewarded_Video event named by the caller, marked Watched.
 */
using UnityEngine;

public class VideoAd_Tracking : MonoBehaviour
{
    public void SendTrackingData(string EventName)
    {
        AnalyticsManager.LogEvent_GA("Rewarded_Video", EventName, "Watched");
    }
}
