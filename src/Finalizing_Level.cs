/*
 * Runs in the editor as well as in play mode and swaps this placeholder object for the Resources
 * prefab that its name selects. CheckName first maps some track names to prefab names. The prefab
 * is then instantiated, aligned to this object, moved under this object's parent and scaled to ±2,
 * and this object is destroyed. A name with no matching resource logs an error and disables the
 * component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Finalizing_Level : MonoBehaviour 
{
	GameObject G;
	float Scale_X=2,Scale_Y=2,Scale_Z=2;

	void Update () 
	{
		CheckName ();
		if (Resources.Load (this.gameObject.name)) 
		{
			G = Instantiate (Resources.Load (this.gameObject.name)) as GameObject;
			print ("Done!");
			G.transform.SetParent (this.transform);
			G.transform.localScale = Vector3.one;
			G.transform.localPosition = Vector3.zero;
			G.transform.localEulerAngles = Vector3.zero;
			G.name = this.gameObject.name;

			// SetParent keeps world placement by default, so the copy stays where this object was,
			// and its local scale now matches this object's; SetScale keeps only the signs.
			G.transform.SetParent (this.transform.parent);
			SetScale (G);
			DestroyImmediate (this.gameObject);
		} 
		else 
		{
			Debug.LogError (this.gameObject.name + " not found!",this.gameObject);
			this.enabled = false;
		}
	}
	/// <summary>
	/// The first matching pattern wins, and no result contains any pattern, so repeated calls leave
	/// a renamed object as it is; for example a name containing TrackBeachCurve_09 becomes
	/// Prefab_TrackBeachCurve_04.
	/// </summary>
	void CheckName()
	{
		if (this.gameObject.name.Contains ("Elevation_05"))
			this.gameObject.name = "Prefab_TrackBeachElevation_01";
		else if (this.gameObject.name.Contains ("Elevation_07")) 
		{
			this.gameObject.name = "Prefab_TrackBeachElevation_03";
		}
		else if (this.gameObject.name.Contains ("Elevation_06")) 
		{
			this.gameObject.name = "Prefab_TrackBeachElevation_02";
		}
		else if (this.gameObject.name.Contains ("TrackBeachCurve_08")|| this.gameObject.name.Contains ("TrackBeachCurve_09")) 
		{
			this.gameObject.name = "Prefab_TrackBeachCurve_04";
		}
		else if (this.gameObject.name.Contains ("TrackBeachCurve_06")) 
		{
			this.gameObject.name = "Prefab_TrackBeachCurve_02";
		}
		else if (this.gameObject.name.Contains ("TrackBeachCurve_05")) 
		{
			this.gameObject.name = "Prefab_TrackBeachCurve_03";
		}
		else if (this.gameObject.name.Contains ("TrackBeachCurve_07")) 
		{
			this.gameObject.name = "Prefab_TrackBeachCurve_02";
		}
	}
	/// <summary>
	/// Sets each axis to ±2 while keeping its sign; a zero axis keeps the previous Scale value,
	/// which starts at 2.
	/// </summary>
	void SetScale(GameObject G)
	{
		if (G.transform.localScale.x > 0)
			Scale_X = 2f;
		else if (G.transform.localScale.x < 0)
			Scale_X = -2;
		if (G.transform.localScale.y > 0)
			Scale_Y = 2f;
		else if (G.transform.localScale.y < 0)
			Scale_Y = -2;
		if (G.transform.localScale.z > 0)
			Scale_Z = 2f;
		else if (G.transform.localScale.z < 0)
			Scale_Z = -2;
		G.transform.localScale = new Vector3 (Scale_X, Scale_Y, Scale_Z);
	}
}
