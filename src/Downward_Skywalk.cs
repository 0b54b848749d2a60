/*
 * In edit mode, lowers the object's local y by 0.001 once, then switches itself off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Downward_Skywalk : MonoBehaviour 
{
	void Update () 
	{
		this.transform.localPosition = new Vector3 (this.transform.localPosition.x, 
			this.transform.localPosition.y - 0.001f, this.transform.localPosition.z);
		this.enabled = false;
	}
}
