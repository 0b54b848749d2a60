/*
 * Shows the application version, prefixed with "v", on up to two optional text labels at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameVersionNumber : MonoBehaviour 
{
	public Text T1, T2;
	string VersionNumber;
	void Start () {
		VersionNumber = Application.version;
		if (T1) { T1.text = "v" + VersionNumber; }
		if (T2) { T2.text = "v" + VersionNumber; }
	}
	
}
