/*
 * Runs a timed countdown. It hides the in-game UI and shows the counter canvas, then starts T3,
 * T2, T1 and T4 in turn about a second apart, and finally restores the in-game UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountDown : MonoBehaviour 
{
	public GameObject InGameUI;
	public Counter_Fade T1, T2, T3, T4;
	public GameObject CanvasCounter;


	public void StartCountDown()
	{
		CanvasCounter.SetActive (true);
		InGameUI.SetActive (false);

		// Stopping coroutines first keeps a restarted countdown from overlapping one that is
		// already running.
		StopAllCoroutines ();
		StartCoroutine (CountNow());
	}


	IEnumerator CountNow()
	{
		
		yield return new WaitForSeconds (0.8f);
		T3.StartNow ();
		yield return new WaitForSeconds (1.0f);
		T2.StartNow ();
		yield return new WaitForSeconds (1.0f);
		T1.StartNow ();
		yield return new WaitForSeconds (1.0f);
		T4.StartNow ();
		yield return new WaitForSeconds (0.8f);
		InGameUI.SetActive (true);
		CanvasCounter.SetActive (false);
	}
	void Update()
	{
		// The space bar can restart the countdown at any time.
		if (Input.GetKeyUp(KeyCode.Space))
			StartCountDown ();
	}
}
