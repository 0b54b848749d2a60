/*
 * Pushes a rigidbody that enters the trigger along this object's forward axis, then ignores
 * further entries for 3 seconds.
 */
using UnityEngine;

public class Booster : MonoBehaviour
{
    bool IsActive;
    float Force = 5f;

    void Start()
    {
        IsActive = true;
    }

    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.GetComponent<Rigidbody>() && IsActive == true)
        {
            IsActive = false;
            // VelocityChange adds 5 units per second to the body's velocity whatever its mass.
            C.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * Force, ForceMode.VelocityChange);

            Invoke("Enable_Trigger", 3);
        }
    }

    void Enable_Trigger()
    {
        IsActive = true;
    }
}
