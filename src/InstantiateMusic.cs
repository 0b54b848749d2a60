/*
 * Spawns a copy of the MusicMan prefab when this object awakes.
 */
using UnityEngine;

public class InstantiateMusic : MonoBehaviour {
	
	public GameObject MusicMan;
	
	private void Awake(){
        Instantiate(MusicMan);
	}
}
