/*
 * Spins Obj about its local Z axis, adding Speed degrees per second.
 */
using UnityEngine;


public class WindMill : MonoBehaviour 
{
    public Transform Obj;
    public float Speed;

    Vector3 NewEur;

    void Update()
    {
        NewEur = Obj.localEulerAngles;
        NewEur.z += Speed * Time.deltaTime;
        Obj.localEulerAngles = NewEur;
    }
}
