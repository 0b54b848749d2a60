/*
 * Spins this object about local Z at Speed degrees per second, with a positive Speed lowering the
 * angle.
 */
using UnityEngine;


public class RotatingFan : MonoBehaviour 
{
    public float Speed;

    Vector3 NewEuler;

    void Update()
    {
        NewEuler = transform.localEulerAngles;
        NewEuler.z -= Speed * Time.deltaTime;

        transform.localEulerAngles = NewEuler;
    }
}
