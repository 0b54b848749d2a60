using UnityEngine;

public class Rotating_Obstacle : MonoBehaviour 
{
    public enum Rotating_Axis
    {
        X,
        Y,
        Z
    }


    public Transform Obj;
    public int SpeedMax;
    public int SpeedMin;
    public int Speed;
    public Rotating_Axis RotatingAxis;

    Vector3 NewRot;

    void Start()
    {
        // The int Range upper bound is exclusive, so +1 makes SpeedMax possible. For 10 and 20 it
        // picks from 10 to 20.
        Speed = Random.Range(SpeedMin, SpeedMax + 1);

        // Half the obstacles spin the other way.
        if (Random.Range(0, 2) == 1)
        {
            Speed *= -1;
        }
    }

    void Update()
    {
        NewRot = Obj.localEulerAngles;

        if (RotatingAxis == Rotating_Axis.X)
        {
            // Turned about the local X axis through the rotation itself, since euler angles
            // re-derived past ±90 flip the other angles and would turn X back.
            NewRot = (Quaternion.Euler(NewRot.x, NewRot.y, NewRot.z) * Quaternion.Euler(-Speed * Time.deltaTime, 0, 0)).eulerAngles;
        }

        else if (RotatingAxis == Rotating_Axis.Y)
        {
            NewRot.y -= Speed * Time.deltaTime;
        }

        else if (RotatingAxis == Rotating_Axis.Z)
        {
            NewRot.z -= Speed * Time.deltaTime;
        }

        Obj.localEulerAngles = NewRot;
    }
}
