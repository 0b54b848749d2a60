/*
 * Spins Obj about local Z at Speed degrees per second and, once at Start, blows two cloths along
 * Obj's forward direction.
 */
using UnityEngine;


public class SpeedFan : MonoBehaviour 
{
    public Transform Obj;
    public float Speed;

    Vector3 NewEur;
    public Cloth C1;
    public Cloth C2;

    void Start()
    {
        C1.externalAcceleration = Obj.forward * 50;
        C1.randomAcceleration = Obj.forward * 40;

        C2.externalAcceleration = Obj.forward * 50;
        C2.randomAcceleration = Obj.forward * 40;



        // Each component then gets 10 more, so with forward (0,0,1) the external acceleration is
        // (10,10,60) and the random one is (10,10,50).
        C1.externalAcceleration = new Vector3(C1.externalAcceleration.x + 10, C1.externalAcceleration.y + 10, C1.externalAcceleration.z + 10);
        C1.randomAcceleration = new Vector3(C1.randomAcceleration.x + 10, C1.randomAcceleration.y + 10, C1.randomAcceleration.z + 10);

        C2.externalAcceleration = new Vector3(C2.externalAcceleration.x + 10, C2.externalAcceleration.y + 10, C2.externalAcceleration.z + 10);
        C2.randomAcceleration = new Vector3(C2.randomAcceleration.x + 10, C2.randomAcceleration.y + 10, C2.randomAcceleration.z + 10);
    }

    void Update()
    {
        NewEur = Obj.localEulerAngles;
        NewEur.z += Speed * Time.deltaTime;
        Obj.localEulerAngles = NewEur;
    }
}
