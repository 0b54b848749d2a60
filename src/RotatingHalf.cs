/*
 * Turns Obj a full circle about local Z and back: it climbs toward 360, waits DelayStop, falls
 * back toward 0, waits again, and repeats, with RotateNow_0 and RotateNow_360 starting each leg.
 */
using UnityEngine;


public class RotatingHalf : MonoBehaviour 
{
    public Transform Obj;
    public float Speed;
    public float DelayStop;
    public bool isRotating;
    public float TargetAngle;

    Vector3 NewEur;

    void Start()
    {
        RotateNow_360();
    }

    void Update()
    {
        if (isRotating)
        {
            NewEur = Obj.localEulerAngles;
            // This is plain MoveTowards, not MoveTowardsAngle, so the angle travels the whole 0 to
            // 360 range instead of taking the short way.
            NewEur.z = Mathf.MoveTowards(NewEur.z, TargetAngle, Speed * Time.deltaTime);
            Obj.localEulerAngles = NewEur;
            

            if (TargetAngle == 0)
            {
                if (NewEur.z == 0)
                {
                    isRotating = false;
                    Invoke("RotateNow_360", DelayStop);
                }
            }
            else if (TargetAngle == 360)
            {
                if (NewEur.z >= 359)
                {
                    isRotating = false;
                    Invoke("RotateNow_0", DelayStop);
                }
            }
        }
    }

    void RotateNow_0()
    {
        isRotating = true;
        TargetAngle = 0;
    }

    void RotateNow_360()
    {
        isRotating = true;
        TargetAngle = 360;
    }
    
    void StopNow()
    {

    }
}
