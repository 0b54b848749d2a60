/*
 * Reverses the order of a path of nodes, found by name or set in the inspector. Each node gets the
 * local position of its mirror in the list and a two-digit name, and the lists are cleared; runs
 * once per re-enable.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CorrectPathDirection : MonoBehaviour 
{
	public List<Transform> Objs;
	public List<Vector3> LocalPos;
	public int TotalNodes;
	public bool ManualObjs;
	public bool AwakwardNumbers;

	void Start ()
	{
		this.enabled = false;
	}

	void Update()
	{
		if (!ManualObjs) 
		{
			if (AwakwardNumbers)
			{
				// Searches "0000", then for each i from 1 to TotalNodes "0000 (i)", falling back
				// to "0001 (i)"; missing names are skipped.
				Objs.Add (GameObject.Find ("0000").transform);

				for (int i = 1; i <= TotalNodes; i++) 
				{
					GameObject Ob = null;
					string NodeName = string.Empty;
					NodeName = "0000 (" + i + ")";
					Ob = GameObject.Find (NodeName);

					if (Ob != null) 
					{
						Objs.Add (Ob.transform);
					}
					else 
					{
						NodeName = "0001 (" + i + ")";
						Ob = GameObject.Find (NodeName);

						if (Ob != null) 
						{
							Objs.Add (Ob.transform);
						}
					}
				}
			}
			else 
			{
				for (int i = 0; i < TotalNodes; i++) 
				{
					GameObject Ob = null;
					string NodeName = string.Empty;

					// Names are zero-padded to four characters, for example 7 gives "0007" and 12
					// gives "0012".
					if (i < 10) 
					{
						NodeName = "000" + i;
					}
					else 
					{
						NodeName = "00" + i;
					}

					Ob = GameObject.Find (NodeName);

					if (Ob != null) 
					{
						Objs.Add (Ob.transform);
					}
				}
			}
		}
		else 
		{
			if (Objs.Count == 0)
			{
				ManualObjs = false;
				TotalNodes = 0;
				print ("Objects not assigned");
				this.enabled = false;
			}
		}

		for (int i = 0; i < Objs.Count; i++) 
		{
			LocalPos.Add (Objs[i].localPosition);
			Objs [i].gameObject.name = (500 + i).ToString ();
		}

		for (int i = 0; i < Objs.Count; i++) 
		{
			// Reads from the saved copy, so overwriting nodes loses nothing: with three nodes,
			// node 2 gets node 0's old position and node 0 gets node 2's.
			Objs [Objs.Count-(i+1)].localPosition = LocalPos [i];

			if (i < 10) 
			{
				Objs [i].gameObject.name = "0" + i;
			}
			else 
			{
				Objs [i].gameObject.name = i.ToString();
			}
		}	
		
		Objs.Clear ();
		LocalPos.Clear ();
		ManualObjs = false;
		TotalNodes = 0;
		print ("Done");
		this.enabled = false;
	}
}
