/*
 * At start, downloads a text file whose first line is the latest version number and whose
 * remainder is an optional message. The result goes into public fields that UpdateButton and
 * UpdatePopup read. A failed request leaves IsResultArrived false and is retried after 3 seconds
 * while attempts remain.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class UpdateChecker : MonoBehaviour {
	public bool IsUpdateAvailable = false;
	public bool HasMessage = false;
	public bool IsResultArrived = false;
	public string MessageData;
	public int MaxAttempts;
	public bool ShowLogs;
	public float ServerVersion;
	public string [] Data;
	char [] LineSeparator = {'\n'};

	// Use this for initialization
	void Start () {
		CheckForUpdateNow ();
	}

	void CheckForUpdateNow () {
		StartCoroutine (CheckForVersion ());
	}

	IEnumerator CheckForVersion () {
		WWW W = new WWW("http://updates.example/minigolf/updatepopup.txt");
		yield return W;
		if (ShowLogs) {
			print (W.text);
		}
		if (string.IsNullOrEmpty (W.error)){
			IsResultArrived = true;
			// Splitting into at most two parts keeps a multi-line message whole: "1.5\nA\nB" gives
			// "1.5" and "A\nB".
			Data = W.text.Split(LineSeparator,2);
			ServerVersion = float.Parse (Data [0], CultureInfo.InvariantCulture);
			if(ServerVersion > float.Parse(Application.version, CultureInfo.InvariantCulture)){
				IsUpdateAvailable = true;
				if(Data.Length > 1){
					HasMessage = true;
					MessageData = Data[1];
				}
			}else{
				IsUpdateAvailable = false;
			}
		}else{
			if (ShowLogs) {
				print (W.error);
			}
			// The count drops before the test, so MaxAttempts 3 allows at most three requests, and
			// 0 or 1 allows only one.
			MaxAttempts--;
			if(MaxAttempts > 0){
				Invoke ("CheckForUpdateNow",3);
			}
		}
	}
}
