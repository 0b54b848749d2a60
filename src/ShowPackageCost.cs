/*
 * Writes the Unity_IAP package price at index ID into T, when T is set.
 */
using UnityEngine;

public class ShowPackageCost : MonoBehaviour 
{
	public UnityEngine.UI.Text T;
	public int ID;

	// Use this for initialization
	void Start () 
	{
		if(T)
		{
			T.text=Unity_IAP.CostPackages[ID];
		}
	}
}
