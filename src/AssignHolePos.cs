/*
 * On start, hands this object's transform to the scene's SmartCamera as EndHolePos, if one exists.
 */
using UnityEngine;

public class AssignHolePos : MonoBehaviour 
{
	SmartCamera SC;

	// Use this for initialization
	void Start () 
	{
		SC = FindObjectOfType<SmartCamera> ();
		if (SC) 
		{
			SC.EndHolePos=this.transform;
		}
	}
}
