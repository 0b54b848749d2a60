/*
 * Requests the two-shot rewarded video at scene start, but only when the saved GameType is 0.
 */
using UnityEngine;

public class Ad_Request_Rewarded : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("GameType", 0) == 0)
        {
            Ad_Rewarded.instance.RequestRewardBasedVideo_2_Shots();
        }
    }
}
