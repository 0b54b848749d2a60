/*
 * Keeps this GameObject alive across scene loads from its first frame.
 */
using UnityEngine;

public class DontDestroy_OnLoad : MonoBehaviour {

	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}
}
