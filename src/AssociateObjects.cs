/*
 * Removes the MeshCollider from the target renderer's object on Start, if it has one.
 */
using UnityEngine;

public class AssociateObjects : MonoBehaviour {

    public MeshRenderer TargetRenderer;

    // Use this for initialization
    void Start () {
		if( TargetRenderer.GetComponent<MeshCollider>())
        {
            Destroy(TargetRenderer.GetComponent<MeshCollider>());
        }
	}
	

}
