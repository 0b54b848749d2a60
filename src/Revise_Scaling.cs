/*
 * Sets each axis of the local scale to 2 or -2, keeping its sign, then removes itself; a zero axis
 * becomes -2, so (0.5, -3, 0) turns into (2, -2, -2).
 */
using UnityEngine;

public class Revise_Scaling : MonoBehaviour
{
	void Start ()
	{
		this.enabled = false;
	}


	void Update ()
	{
		Vector3 tempScaling = this.transform.localScale;

		if (this.transform.localScale.x > 0)
			tempScaling.x = 2f;
		else 
			tempScaling.x = -2f;

		if (this.transform.localScale.y > 0)
			tempScaling.y = 2f;
		else 
			tempScaling.y = -2f;

		if (this.transform.localScale.z > 0)
			tempScaling.z = 2f;
		else 
			tempScaling.z = -2f;

		this.transform.localScale = tempScaling;
		DestroyImmediate (this);
	}
}
