/*
 * Swings the local Z angle between LeftRotation and RightRotation at Speed degrees per second,
 * reversing on arrival.
 */
using UnityEngine;

public class HangingBall2 : MonoBehaviour 
{
    public float LeftRotation;
    public float RightRotation;

    int Direction;

    float TargetRotation;

    Vector3 NewEur;
    public float Speed;
    public float Delay;

	void Start () 
    {
        Direction = 0;
        TargetRotation = LeftRotation;
	}
	
	void Update () 
    {
        NewEur = transform.localEulerAngles;
        NewEur.z = Mathf.MoveTowardsAngle(NewEur.z, TargetRotation, Speed * Time.deltaTime);
        transform.localEulerAngles = NewEur;

        // MoveTowardsAngle returns the target itself once it is within one step, so the local copy
        // matches exactly on that frame, before the angle is read back from the transform.
        if (NewEur.z == TargetRotation)
        {
            ChangeDirection();
        }
	}

    void ChangeDirection()
    {
        if (Direction == 0)
        {
            TargetRotation = RightRotation;
            Direction = 1;
        }

        else
        {
            TargetRotation = LeftRotation;
            Direction = 0;
        }
    }
}
