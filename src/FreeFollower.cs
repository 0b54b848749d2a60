using UnityEngine;

/// <summary>
/// Follows the target's position and yaw only, which keeps this object level.
/// </summary>
public class FreeFollower : MonoBehaviour 
{
	public Transform Target;

	Vector3 Temp;
	void Update () 
	{
		transform.position = Target.position;
		Temp = transform.eulerAngles;
		Temp.x	 = 0;
		Temp.y		 = Target.eulerAngles.y;
		Temp.z	 = 0;
		transform.eulerAngles = Temp;
	}
}
