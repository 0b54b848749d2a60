/*
 * Spins this object about local Z, adding Speed degrees per second.
 */
using UnityEngine;

public class Rotor : MonoBehaviour 
{
    public float Speed;

    void Update()
    {
        Vector3 NewEuler = transform.localEulerAngles;
        NewEuler.z += Speed * Time.deltaTime;

        transform.localEulerAngles = NewEuler;
    }

}
