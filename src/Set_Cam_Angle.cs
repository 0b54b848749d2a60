/*
 * Records a target camera angle. Set_Default_Angle tilts pitch to 25 degrees, and entering a
 * "Points" trigger copies that trigger's yaw into the target; a trigger named "0000" also snaps
 * the full rotation.
 */
using UnityEngine;

public class Set_Cam_Angle : MonoBehaviour
{
    Vector3 Target_Euler;
    float Speed = 100;

    float Default_X = 25;

    void Update()
    {
        Vector3 euler = transform.eulerAngles;
        transform.eulerAngles = euler;
    }

    public void Set_Default_Angle()
    {
        Vector3 euler = transform.localEulerAngles;
        euler.x = Default_X;
        transform.localEulerAngles = euler;

        Target_Euler.x = Default_X;
    }

    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.tag == "Points")
        {
            if (C.name == "0000")
            {
                transform.eulerAngles = C.transform.eulerAngles;
            }
            Target_Euler.y = C.transform.eulerAngles.y;

        }
    }


}
