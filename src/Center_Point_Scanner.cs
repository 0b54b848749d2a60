/*
 * Moves forward along its own z axis and casts a ray straight down each frame; the first hit marks
 * where a surface starts, and the last hit before a miss marks where it ends. The midpoint on the
 * chosen world axis is saved to PlayerPrefs under the axis letter, an underscore and this object's
 * name, and marker prefabs are spawned at the start, end and midpoint.
 */
using UnityEngine;

public class Center_Point_Scanner : MonoBehaviour 
{
	public float Speed;
	public bool Start_Scaning;
	public bool Edge_Started;
	RaycastHit LastHit;
	RaycastHit Hit;
	public bool Scan_Completed;

	public enum Axis
	{		
		X = 0,
		Y = 1,
		Z = 2
	}

	public Axis Global_Axis;

	/// <summary>
	/// Start_Point, End_Point and Center_Point each hold a single world coordinate, on Global_Axis.
	/// </summary>
	public float Start_Point;
	public float End_Point;
	public float Center_Point;
	public GameObject Prefab_Obj;

	void Update ()
	{
		if (Start_Scaning) 
		{
			this.transform.Translate (0, 0, Speed * Time.deltaTime);

			if (Physics.Raycast (this.transform.position, -Vector3.up, out Hit)) 
			{
				LastHit = Hit;
				if (!Edge_Started) 
				{
					Edge_Started = true;

					if (Global_Axis == Axis.X) 
					{
						Start_Point = LastHit.point.x;
					}
					else if (Global_Axis == Axis.Y) 
					{
						Start_Point = LastHit.point.y;
					}
					else if (Global_Axis == Axis.Z) 
					{
						Start_Point = LastHit.point.z;
					}

					Instantiate (Prefab_Obj, LastHit.point, Quaternion.identity);
				}

				if (Global_Axis == Axis.X) 
				{
					End_Point = LastHit.point.x;
				}
				else if (Global_Axis == Axis.Y) 
				{
					End_Point = LastHit.point.y;
				}
				else if (Global_Axis == Axis.Z) 
				{
					End_Point = LastHit.point.z;
				}
			}
			else 
			{
				// The first frame without a hit ends the scan; LastHit keeps the hit of the frame before.
				if (Edge_Started)
				{

					Instantiate (Prefab_Obj, LastHit.point, Quaternion.identity);
					Scan_Completed = true;
					Edge_Started = false;
					Start_Scaning = false;
					// Midpoint of the scanned span, for example start 2 and end 6 give 2 + (6 - 2)
					// / 2 = 4.
					Center_Point = Start_Point + ((End_Point - Start_Point) / 2);

					if (Global_Axis == Axis.X) 
					{
						// Set_My_Position reads keys of this form back.
						PlayerPrefs.SetFloat ("X_" + this.name, Center_Point);
						PlayerPrefs.Save ();
						Instantiate (Prefab_Obj, new Vector3 (Center_Point, LastHit.point.y, LastHit.point.z), Quaternion.identity);
					}
					else if (Global_Axis == Axis.Y) 
					{
						PlayerPrefs.SetFloat ("Y_" + this.name, Center_Point);
						PlayerPrefs.Save ();
						Instantiate (Prefab_Obj, new Vector3 (LastHit.point.x, Center_Point, LastHit.point.z), Quaternion.identity);
					}
					else if (Global_Axis == Axis.Z) 
					{
						PlayerPrefs.SetFloat ("Z_" + this.name, Center_Point);
						PlayerPrefs.Save ();
						Instantiate (Prefab_Obj, new Vector3 (LastHit.point.x, LastHit.point.y, Center_Point), Quaternion.identity);
					}
				}
			}
		}
	}
}
