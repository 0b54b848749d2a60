/*
 * Gives each child of this object a MeshCollider whose mesh comes from the child of ColObj at the
 * same sibling index, then renames this object from "mesh_" to "Prefab_" and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Assign_SubObject_Colliders : MonoBehaviour 
{
	public GameObject ColObj;
	public List<GameObject> MyObjs = new List<GameObject>();

	void Update()
	{
		if (ColObj != null) 
		{
			if (ColObj.name.Contains ("col_")) 
			{
				for (int i = 0;i < this.transform.childCount;i++) 
				{
					MyObjs.Add (this.transform.GetChild (i).gameObject);
				}

				// Pairing is by index, so this object needs at least as many children as ColObj,
				// in matching order.
				for (int i = 0; i < ColObj.transform.childCount; i++) 
				{
					if (MyObjs [i].GetComponent<MeshCollider> () == null) 
					{	
						MyObjs [i].AddComponent<MeshCollider> ();
					}

					MyObjs [i].GetComponent<MeshCollider> ().sharedMesh = 
						ColObj.transform.GetChild(i).GetComponent<MeshFilter>().sharedMesh;
				}

				if (ColObj.transform.childCount > 0) 
				{				
					this.name = this.name.Replace ("mesh_", "Prefab_");
					print ("Done");
					this.gameObject.SetActive (false);
				}
			}
			else 
			{
				print ("Wrong collider object selected");
			}
		}
	}
}
