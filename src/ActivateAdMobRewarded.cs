using UnityEngine;

public class ActivateAdMobRewarded : MonoBehaviour {
	public float CheckAfter = 8f;
	public bool StartCheck = false;
	// Use this for initialization
	void Start () {
		StartCheck = false;
		// StartCheck turns true CheckAfter seconds after start, eight by default.
		Invoke ("StartChecking", CheckAfter);
	}
	
	// Update is called once per frame
	void Update () {
		if(StartCheck){
		}
	}

	void StartChecking(){
		StartCheck = true;
	}
}
