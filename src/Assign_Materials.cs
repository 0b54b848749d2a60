/*
 * While Set_Mat is on, every editor frame gives Mat to all MeshRenderers on this object and its
 * descendants.
 */
using UnityEngine;
[ExecuteInEditMode]
public class Assign_Materials : MonoBehaviour 
{
	public MeshRenderer[] Objs;
	public bool Set_Mat;
	public Material Mat;

	void Update ()
	{
		if (Set_Mat)
		{
			Objs = this.GetComponentsInChildren<MeshRenderer> ();

			foreach (MeshRenderer MR in Objs) 
			{
				MR.material = Mat;
			}
		}
	}
}
