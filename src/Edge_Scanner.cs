/*
 * Moves forward each frame until a downward ray first hits, then saves the hit point under X_, Y_
 * and Z_ plus the current target's name and moves on to the next target.
 */
using UnityEngine;
using System.Collections.Generic;

public class Edge_Scanner : MonoBehaviour 
{
	public float Speed;
	public List<Transform> Obj;
	public bool Start_Scaning;
	public bool Found_Edge;
	RaycastHit H;
	public int Current_Obj;

	void Update () 
	{
		if (Start_Scaning) 
		{
			this.transform.Translate (0, 0, Speed * Time.deltaTime);

			// Found_Edge stays true after a hit, so a new scan does nothing until it is cleared.
			if (!Found_Edge && Physics.Raycast (this.transform.position, -Vector3.up, out H)) 
			{
				print ("Found the edge. Object Position Saved");
				Found_Edge = true;
				PlayerPrefs.SetFloat ("X_" + Obj[Current_Obj].name, H.point.x);
				PlayerPrefs.SetFloat ("Y_" + Obj[Current_Obj].name, H.point.y);
				PlayerPrefs.SetFloat ("Z_" + Obj[Current_Obj].name, H.point.z);
				Start_Scaning = false;

				Current_Obj += 1;

				if (Current_Obj == Obj.Count) 
				{
					print ("All objects positions are saved for current set");
					this.enabled = false;
				}
			}
		}
	}
}
