/*
 * When Set_Position is ticked, moves the object to the world position stored under X_, Y_ and Z_
 * plus its name, with missing keys read as 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Set_My_Position : MonoBehaviour 
{
	public bool Set_Position;
	
	void Update () 
	{
		if(Set_Position) 
		{
			this.transform.position = new Vector3 (PlayerPrefs.GetFloat ("X_" + this.name),
				PlayerPrefs.GetFloat ("Y_" + this.name),
				PlayerPrefs.GetFloat ("Z_" + this.name));
			print(this.name+" Position Set!!");
			Set_Position = false;
			this.enabled = false;
		}
	}
}
