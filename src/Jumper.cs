/*
 * Launches a rigidbody that enters the trigger upward, then ignores entries for one second.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
    bool IsEnabled;
    public float Force = 5f;

    void Awake()
    {
        IsEnabled = true;
    }

    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.GetComponent<Rigidbody>() && IsEnabled == true)
        {
            IsEnabled = false;
            // Impulse divides Force by mass: a Force of 5 on a mass-2 body adds 2.5 units per
            // second upward.
            C.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * Force, ForceMode.Impulse);
          
            Invoke("Make_Enabled", 1);
        }
    }

    void Make_Enabled()
    {
        IsEnabled = true;
    }
}
