/*
 * Copies the inspector's MaxLevels into a static field on Awake, for other code to read.
 */
using UnityEngine;

public class MaximumLevelManager : MonoBehaviour 
{
	public int MaxLevels;
	static public int MaxTotalLevels;

	void Awake ()
	{
		MaxTotalLevels = MaxLevels;
	}
}
