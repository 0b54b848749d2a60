/*
 * On start, makes this object's Rigidbody, if present, kinematic and unaffected by gravity.
 */
using UnityEngine;

public class Direction_Trigger : MonoBehaviour 
{
	public Transform DirectionTransform;

	Rigidbody _RB;

	// Use this for initialization
	void Start () 
	{
		_RB = GetComponent<Rigidbody> ();
		if (_RB) 
		{
			_RB.isKinematic = true;
			_RB.useGravity = false;
		}
	}

}
