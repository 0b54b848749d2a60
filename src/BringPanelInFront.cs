/*
 * Re-parents Obj under Target at start, making it Target's last child.
 */
using UnityEngine;

public class BringPanelInFront : MonoBehaviour 
{
	public Transform Obj;
	public Transform Target;

	void Start () 
	{
		Obj.SetParent (null);
		Obj.SetParent (Target);
	}
	
}
