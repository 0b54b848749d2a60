/*
 * Swings Obj's local Z angle between the Z angles of StateOpen and StateClose; State picks the
 * target, and OpenIt and CloseIt set it and schedule each other by Invoke.
 */
using UnityEngine;


public class Bridge : MonoBehaviour 
{
    public Transform Obj;
    public Transform StateOpen;
    public Transform StateClose;

    public float Speed;
    public float DurationOpen;
    public float DurationClose;


    int State;

    Vector3 NewEuler;

    void Start()
    {
        // Opens at once, closes after DurationOpen, then OpenIt and CloseIt swap in turn.
        State = 0; //close

        OpenIt();
    }

    void Update()
    {
        NewEuler = Obj.transform.localEulerAngles;

        if (State == 1)
        {
            // MoveTowardsAngle takes the shorter way round, so going from 350 to 10 turns 20
            // degrees through 0, not 340 degrees back.
            NewEuler.z = Mathf.MoveTowardsAngle(NewEuler.z, StateOpen.localEulerAngles.z, Speed * Time.deltaTime);
        }
        else
        {
            NewEuler.z = Mathf.MoveTowardsAngle(NewEuler.z, StateClose.localEulerAngles.z, Speed * Time.deltaTime);
        }

        Obj.transform.localEulerAngles = NewEuler;
    }

    void OpenIt()
    {
        State = 1;
        Invoke("CloseIt", DurationOpen);
    }

    void CloseIt()
    {
        State = 0;
        Invoke("OpenIt", DurationClose);
    }
}
