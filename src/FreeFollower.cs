/*
 * Copies the target's position and yaw every frame, keeping this object level with no pitch or
 * roll.
 */
using UnityEngine;

public class FreeFollower : MonoBehaviour 
{
	public Transform Target;

	Vector3 NewRot;
	void Update () 
	{
		transform.position = Target.position;
		NewRot = transform.eulerAngles;
		NewRot.x	 = 0;
		NewRot.y		 = Target.eulerAngles.y;
		NewRot.z	 = 0;
		transform.eulerAngles = NewRot;
	}
}
