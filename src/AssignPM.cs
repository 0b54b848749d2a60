/*
 * Sets PM on each direct child's MeshCollider whose material name contains "Default". Start
 * switches the component off, so Update runs only after it is switched back on, and then once.
 */
using UnityEngine;
[ExecuteInEditMode]
public class AssignPM : MonoBehaviour {

	public PhysicMaterial PM;

	void Start ()
	{
		this.enabled = false;
	}


	void Update ()
	{
		for (int i= 0, CC = this.transform.childCount;i<CC;i++) 
		{
			if (this.transform.GetChild (i).GetComponent<MeshCollider> () != null &&
				this.transform.GetChild (i).GetComponent<MeshCollider> ().material.name.Contains ("Default")) 
			{
				this.transform.GetChild (i).GetComponent<MeshCollider> ().material = PM;
			} 
		}

		this.enabled = false;
	}
}
