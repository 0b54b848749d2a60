/*
 * Turns Bridge's local Y angle through the targets 90, 180, 270 and 360: the 90 and 270 targets
 * hold for 0.5 seconds, the 180 and 360 targets hold for Delay seconds, and each setter schedules
 * the next one.
 */
using UnityEngine;

public class RotatingBridge : MonoBehaviour 
{
    public Transform Bridge;

    int State;

    public float Delay;
    public float Speed;
    public float TargetRot;

    void Start()
    {
        Set_90();
    }
    void Update()
    {
        Vector3 v = Bridge.localEulerAngles;

        v.y = Mathf.MoveTowardsAngle(v.y, TargetRot, Speed * Time.deltaTime);

        Bridge.localEulerAngles = v;
    }

    void Set_90()
    {
        TargetRot = 90;

        Invoke("Set_180", 0.5f);
    }

    void Set_180()
    {
        TargetRot = 180;

        Invoke("Set_270", Delay);
    }

    void Set_270()
    {
        TargetRot = 270;

        Invoke("Set_360", 0.5f);
    }

    void Set_360()
    {
        TargetRot = 360;

        Invoke("Set_90", Delay);
    }
}
