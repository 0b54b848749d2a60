/*
 * Exposes an Input_Control reference and an isStarted flag to the Inspector.
 */
using UnityEngine;

public class Penetration_Control : MonoBehaviour 
{
    public Input_Control IC;
    public bool isStarted;

    void Start()
    {

    }

    void OnTriggerStay(Collider c)
    {
    }
}
