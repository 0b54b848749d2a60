/*
 * Each time this is enabled, also in edit mode, it removes the MeshCollider from the
 * TargetRenderer of every AssociateObjects in the scene.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DestroyComponent : MonoBehaviour 
{
	public MeshCollider Cmp;
	public AssociateObjects[] AO;

    void OnEnable()
    {
        DestroyIt();
    }
	void DestroyIt () 
	{
		AO = FindObjectsOfType<AssociateObjects>();

		foreach(AssociateObjects ao in AO)
		{
			Cmp = ao.TargetRenderer.GetComponent<MeshCollider>();

			if(Cmp)
			{
				print("Compenent Destroyed");

                DestroyImmediate(Cmp);
			}
		}
	}
	
}
