/*
 * Spins Obj about its local Y axis at Speed degrees per second; a negative Speed spins it the
 * other way.
 */
using UnityEngine;


public class RotatingDome : MonoBehaviour 
{
    public Transform Obj;
    public float Speed;

    Vector3 NewEur;

    void Update()
    {
        NewEur = Obj.localEulerAngles;
        NewEur.y += Speed * Time.deltaTime;
        Obj.localEulerAngles = NewEur;
    }
}
