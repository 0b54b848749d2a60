/*
 * Deletes the listed BoxColliders one per frame with DestroyImmediate, allowing asset deletion,
 * and prints once the list is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class Destroy_Objects : MonoBehaviour 
{
	public string Obj_Name;
	public BoxCollider Obj;
	public int L = 0;
	public List<BoxCollider> Objs = new List<BoxCollider> ();
				
	void Start ()
	{
		L = 0;
	}

	void Update()
	{
		if (L < Objs.Count) 
		{
			DestroyImmediate (Objs [L], true);
			L++;
		}
		else
		{
			print ("All Components Destroyed");
		}
	}

	/// <summary>
	/// Each run takes one active BoxCollider, lists it and deactivates its object, which
	/// FindObjectOfType then skips; it reschedules itself every 0.02 seconds.
	/// </summary>
	void Destroy_Component()
	{
		Obj = GameObject.FindObjectOfType<BoxCollider> ();

		if (Obj) 
		{
			print ("Component is being added from : " + Obj.name);
			Objs.Add (Obj);
			Obj.gameObject.SetActive (false);
		} 
		else 
		{
			CancelInvoke ("Destroy_Component");
			print ("Object not found");
			this.enabled = false;
		}

		Invoke ("Destroy_Component", 0.02f);
	}
}
