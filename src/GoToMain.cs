/*
 * After Delay seconds, loads the scene at build index 1 asynchronously; the coroutine only waits
 * until loading is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToMain : MonoBehaviour 
{
	public float Delay;
	void Start () 
	{
		Invoke ("LoadNow", Delay);
	}
	
	void LoadNow()
	{
		StartCoroutine (Load_First_Level ());
	}
	IEnumerator Load_First_Level()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync (1);
		while (!async.isDone) {
			yield return null;
		}
	}

}
