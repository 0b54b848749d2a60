/*
 * Each time this object is enabled, shows the offer items and hides the normal ones if the current
 * year equals one fixed year; otherwise it does the reverse.
 */
using UnityEngine;
using System;

public class ManageGameObjects : MonoBehaviour 
{
	public GameObject[] ItemsNormal;
	public GameObject[] ItemsOffers;
	DateTime DT_Current;
	public void OnEnable()
	{
		DT_Current = DateTime.Now;
		if (DT_Current.Year == 2018) 
		{
			foreach(GameObject G in ItemsNormal)
			G.SetActive (false);
			foreach(GameObject G in ItemsOffers)
				G.SetActive (true);
		}
		else
		{
			foreach(GameObject G in ItemsNormal)
				G.SetActive (true);
			foreach(GameObject G in ItemsOffers)
				G.SetActive (false);
		}
	}
}
