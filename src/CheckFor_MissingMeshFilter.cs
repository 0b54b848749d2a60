using UnityEngine;

[ExecuteInEditMode]
public class CheckFor_MissingMeshFilter : MonoBehaviour
{
	CapsuleCollider[] MR;
	public int TotalMesh;
	public int MissingMesh;
	
	void Start ()
	{
		this.enabled = false;
	}

	/// <summary>
	/// Counts solid capsule colliders with no physics material or the default one, and clears the
	/// default material.
	/// </summary>
	void Update()
	{
		TotalMesh = 0;
		MissingMesh = 0;
		MR = GameObject.FindObjectsOfType<CapsuleCollider> ();
		print ("Found Total : "+MR.Length);

		foreach (CapsuleCollider R in MR) 
		{
			if (!R.isTrigger) 
			{
				if (R.material == null) 
				{
					MissingMesh += 1;
					print (R.name);
				}
				else if (R.material.name == "Default (Instance)") 
				{
					MissingMesh += 1;
					R.material = null;
					print (R.name);
				}
			}
		}

		TotalMesh = MR.Length;

		this.enabled = false;
	}
}
