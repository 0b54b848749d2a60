using UnityEngine;

public class NeverSleepScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps the screen awake for the rest of the app's run, since nothing restores the
        // timeout.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	

}
