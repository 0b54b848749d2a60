/*
 * Swings this object's local Z angle between LeftRotation and RightRotation: ChangeDirection flips
 * the target every Delay seconds, and Update eases toward it.
 */
using UnityEngine;


public class HangingBall : MonoBehaviour 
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
        Invoke("ChangeDirection", Delay);
	}
	
	void Update () 
    {
        NewEur = transform.localEulerAngles;
        // LerpAngle closes a fraction of the remaining gap each frame, so the swing slows near the
        // target.
        NewEur.z = Mathf.LerpAngle(NewEur.z, TargetRotation, Speed * Time.deltaTime);
        transform.localEulerAngles = NewEur;
	}

    void ChangeDirection()
    {
        Invoke("ChangeDirection", Delay);
        
        if(Direction == 0)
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
