/*
 * Public holder for a log Text field, ad availability flags and an ad status string; Start and
 * Update do no work.
 */
using UnityEngine;
using UnityEngine.UI;

public class Testing_Log : MonoBehaviour {
	public Text T_Log;
	public bool isUnityAdAvailable = false;
	public bool isAdMobAdAvailable = false;
	public bool isAdMobRequested = false;
	public string UnityAdStatus;

	void Start () {
		
	}
	
	void Update () {
	}
}
