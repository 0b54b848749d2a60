/*
 * Once re-enabled, replaces ReplaceFrom with ReplaceTo in this object's name and removes itself.
 */
using UnityEngine;
[ExecuteInEditMode]
public class RenameObject : MonoBehaviour 
{
	public string ReplaceFrom;
	public string ReplaceTo;

	void Start () 
	{
		this.enabled = false;
	}


	void Update () 
	{
		this.name = this.name.Replace (ReplaceFrom, ReplaceTo);
		DestroyImmediate (this);
	}
}
