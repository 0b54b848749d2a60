/*
 * Keeps the spline follower disabled from Awake until a ball tagged Ball_1 exists, then gives it
 * that ball as target and enables it.
 */
using UnityEngine;


public class AssignBallToSpline : MonoBehaviour
{

    public SplineAnimatorClosestPoint SACP;
    public Transform Ball;

    void Awake()
    {
        if (SACP)
        {
            SACP.enabled = false;
        }
    }

    void Start()
    {
        AssignBallNow();
    }


    void AssignBallNow()
    {
        if (SACP && !Ball)
        {
            GameObject BallObject = GameObject.FindWithTag("Ball_1");
            if (BallObject)
            {
                Ball = BallObject.transform;
            }

            if (Ball)
            {
                SACP.target = Ball;
                SACP.enabled = true;
            }
            else
            {
                // No ball yet, so this retries by name after one second, repeating until one
                // appears.
                Invoke("AssignBallNow", 1);
            }
        }
    }

}
