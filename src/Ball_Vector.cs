/*
 * Copies the followed object's position and yaw each frame, zeroing pitch and roll so this object
 * stays level.
 */
using UnityEngine;

public class Ball_Vector : MonoBehaviour {

    public Transform BallFollow;
    private Vector3 NewRot;

    void Update()
    {
        transform.position = BallFollow.position;
        NewRot = BallFollow.eulerAngles;
        NewRot.x = 0;
        NewRot.z = 0;
        transform.eulerAngles = NewRot;
    }
}
