/*
 * On Start, removes this object's MeshCollider at once, or prints that none exists, and switches
 * itself off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RemoveComponents : MonoBehaviour
{
	void Start ()
	{
		this.enabled = false;

		if (this.GetComponent<MeshCollider> () != null) 
		{
			print ("Removing..");
			DestroyImmediate(this.GetComponent<MeshCollider>());
		}
		else 
		{
			print ("Component not found..");
		}
	}
}
