/*
 * Pushes a rigidbody tagged Ball_1 along this object's right axis on each physics step it stays in
 * the trigger.
 */
using UnityEngine;

public class WindForce : MonoBehaviour 
{
    public float ForceValue;
    void OnTriggerStay(Collider c)
    {
        if (c.tag == "Ball_1")
        {
            if (c.GetComponent<Rigidbody>())
            {
                c.GetComponent<Rigidbody>().AddForce(transform.right * ForceValue);
            }
        }
    }
}
