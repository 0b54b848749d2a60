/*
 * On enable, removes the first level and all levels sharing its exact position, printing each
 * match, and repeats until one or none remains.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class FindSimilarLevels : MonoBehaviour 
{
	public List<Transform> Levels205 = new List<Transform>();
	public List<int> Numbers = new List<int>();

	void OnEnable()
	{
		CheckNow ();
	}

	void CheckNow()
	{
		for (int i = 1; i < Levels205.Count; i++) 
		{
			if (Levels205 [0].position == Levels205 [i].position) 
			{
				print (Levels205 [0].name + " = " + Levels205 [i].name);
				Numbers.Add (i);
			}
		}

		if (Levels205.Count > 0)
		{
			Numbers.Add (0);
		}
		// Descending order keeps the indices valid during removal, for example [2, 5, 0] becomes
		// [5, 2, 0].
		Numbers.Sort ();
		Numbers.Reverse ();

		foreach(int i in Numbers)
		{
			Levels205.RemoveAt (i);
		}
		Numbers.Clear ();

		if (Levels205.Count > 1)
		{
			CheckNow ();
		}
	}
}
