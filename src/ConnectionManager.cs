/*
 * Survives scene loads and keeps requesting one fixed web page. It sets isConnected from whether
 * the request reported an error, then starts the next check straight away.
 */
using UnityEngine;
using System.Collections;

public class ConnectionManager : MonoBehaviour
{
    public bool isConnected;
	void Start () {
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine(CheckForInternet());
	}

    IEnumerator CheckForInternet()
    {
        WWW w = new WWW("http://www.google.com");

        yield return w;
        print("..");
        if(!string.IsNullOrEmpty(w.error))
        {
            isConnected = false;
        }
        else
        {
            isConnected = true;
        }
        StartCoroutine(CheckForInternet());
    }
}
