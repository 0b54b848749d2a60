/*
 * Finds the object named "startposition" and moves it directly under its nearest ancestor, up to
 * three levels up, whose name contains "Start". It then spawns a copy of Piece there with the
 * given local pose, and runs once each time it is re-enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AssignStartBlock : MonoBehaviour 
{
	public GameObject Piece;
	public Transform  StartObj;
	public Vector3   LocalPos;
	public Vector3   LocalEuler;
	public Vector3   LocalScale;

	void Start ()
	{
		this.enabled = false;
	}


	void Update ()
	{
		GameObject tempObj = GameObject.Find ("startposition");
		
		// Checks the parent, then the grandparent; the third level is taken without a name test,
		// so the check below decides whether it qualifies.
		if(tempObj.transform.parent.name.Contains("Start"))
		{
			StartObj = tempObj.transform.parent;
		}
		else if(tempObj.transform.parent.parent.name.Contains("Start"))
		{
			StartObj = tempObj.transform.parent.parent;
		}
		else 
		{
			StartObj = tempObj.transform.parent.parent.parent;
		}
		
		if (StartObj != null && StartObj.name.Contains ("Start"))
		{
			tempObj.transform.parent = StartObj;
			GameObject SP = Instantiate (Piece);
			SP.name = Piece.name;
			SP.transform.parent = StartObj;
			SP.transform.localPosition = LocalPos;
			SP.transform.localScale = LocalScale;
			SP.transform.localEulerAngles = LocalEuler;
			StartObj = null;
			print ("Done");
		}
		else
		{
			print ("Start Object is not assigned");
		}
		this.enabled = false;
	}
}
