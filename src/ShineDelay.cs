using UnityEngine;

/// <summary>
/// Keeps ShineScript off on this object until Delay seconds have passed, then turns itself off.
/// </summary>
public class ShineDelay : MonoBehaviour 
{
	ShineScript SS;
	public float Delay;
	
	// Use this for initialization
	void Start () 
	{
		SS = GetComponent<ShineScript> ();
		if (SS) 
		{
			SS.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Delay -= Time.deltaTime;
		if (Delay <= 0) 
		{
			if (SS) 
			{
				SS.enabled = true;
			}
			enabled = false;
		}
	}
}
