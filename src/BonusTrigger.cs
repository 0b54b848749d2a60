/*
 * Holds one object reference; its Start method does nothing.
 */
using UnityEngine;

public class BonusTrigger : MonoBehaviour
{
    public GameObject MyTrigger;
	void Start ()
    {
	
	}
	
}
