using UnityEngine;

public class SetWakeLockON : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Keeps the screen on for as long as the app runs, not only in this scene.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
	}

}
