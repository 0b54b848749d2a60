/*
 * Lists the whole-second pauses PlayBot_GamePlay waits between bot shots, indexed below
 * TotalDelays.
 */
using UnityEngine;

public class RandomDelays : MonoBehaviour {
    public int[] Delays;
    public int TotalDelays;
}
