/*
 * Shows the exit button at start only when the static isVisited flag is true.
 */
using UnityEngine;

public class Detect_Exit_Button : MonoBehaviour {
	public static bool isVisited=false;
	public GameObject ExitButton;
	
	void Start(){
		if (isVisited == false) {
						ExitButton.SetActive (false);
		} else {
			ExitButton.SetActive (true);		
		}
	}
}
