/*
 * Swaps this object for an instance of the "Prefab_TrackBeachHole_05" resource at the same place.
 * The instance gets the same rotation, twice the scale and the same name, and the original is
 * deleted; runs once per re-enable.
 */
using UnityEngine;
[ExecuteInEditMode]
public class Replace_Hole_5 : MonoBehaviour
{
	GameObject G;

	void Start ()
	{
		this.enabled = false;
	}


	void Update ()
	{
		G = GameObject.Instantiate(Resources.Load("Prefab_TrackBeachHole_05")) as GameObject;
		G.transform.SetParent (this.transform);
		G.transform.localScale = Vector3.one * 2f;
		G.transform.localEulerAngles = Vector3.zero;
		G.transform.localPosition = Vector3.zero;
		G.transform.SetParent (this.transform.parent);
		G.name = this.name;
		DestroyImmediate (this.gameObject);
	}
}
