/*
 * Counts every active CapsuleCollider and, among non-trigger ones, those with no physics material
 * or one named "Default (Instance)", clearing the latter to null and printing each name; runs once
 * per re-enable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckFor_MissingMeshFilter : MonoBehaviour
{
	CapsuleCollider[] Colliders;
	public int TotalMesh;
	public int MissingMesh;
	
	void Start ()
	{
		this.enabled = false;
	}

	void Update()
	{
		TotalMesh = 0;
		MissingMesh = 0;
		Colliders = GameObject.FindObjectsOfType<CapsuleCollider> ();
		print ("Found Total : "+Colliders.Length);

		foreach (CapsuleCollider Col in Colliders) 
		{
			if (!Col.isTrigger) 
			{
				if (Col.material == null) 
				{
					MissingMesh += 1;
					print (Col.name);
				}
				else if (Col.material.name == "Default (Instance)") 
				{
					MissingMesh += 1;
					Col.material = null;
					print (Col.name);
				}
			}
		}

		// TotalMesh counts triggers too, while MissingMesh counts only non-triggers.
		TotalMesh = Colliders.Length;

		this.enabled = false;
	}
}
