/*
 * Every RepeatDelay seconds, requests a web page to test the connection. On success it shows the
 * text's parent group and a random "Online" count drawn from a range that grows with the UTC hour.
 * On failure it hides that group and shows the Offline object.
 */
using UnityEngine;
using System.Collections;

public class OnlinePlayerNumbers : MonoBehaviour 
{
	public UnityEngine.UI.Text T;

	public int UTC_Hours;
	public float RepeatDelay;
	public float CurrentTime;
	public int CurrentPlayers;
	public int ErrorCounts;
	public GameObject Offline;

	// Use this for initialization
	void Start () 
	{
		UpdateNumbersNow ();
		CurrentTime = RepeatDelay;
		T.transform.parent.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
		Offline.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		CurrentTime -= Time.deltaTime;
		if (CurrentTime <= 0) 
		{
			CurrentTime = RepeatDelay;
			UpdateNumbersNow ();
		}
	}
	void UpdateNumbersNow()
	{
		StartCoroutine (CheckInternet ());
	}
	IEnumerator CheckInternet()
	{
		using WWW w = new WWW ("https://www.google.com/");
		yield return w;
		if (w.error == null) 
		{
			T.transform.parent.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
			UTC_Hours = System.DateTime.UtcNow.Hour;
			if(UTC_Hours>=0 && UTC_Hours<8)
			{
				// Random.Range with int arguments excludes the maximum, so this gives 200 to 349;
				// at 13 UTC the next band gives 400 to 649.
				CurrentPlayers=Random.Range (200, 350);
			}
			else if(UTC_Hours>=8 && UTC_Hours<12)
			{
				CurrentPlayers=Random.Range (300, 450);
			}
			else if(UTC_Hours>=12 && UTC_Hours<16)
			{
				CurrentPlayers=Random.Range (400, 650);
			}
			else if(UTC_Hours>=16 && UTC_Hours<20)
			{
				CurrentPlayers=Random.Range (600, 850);
			}
			else if(UTC_Hours>=20)
			{
				CurrentPlayers=Random.Range (800, 1200);
			}
			Offline.SetActive (false);
			enabled = true;
			T.text = CurrentPlayers + " Online";
		}
		else 
		{
			T.transform.parent.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
			// Each failure decrements ErrorCounts and retries only while the count stays above 0.
			// Disabling the component stops the Update countdown, but a retry still running can
			// re-enable it on success.
			ErrorCounts--;
			Offline.SetActive (true);
			if(ErrorCounts>0)
				StartCoroutine (CheckInternet ());
			enabled = false;
		}
	}
}
