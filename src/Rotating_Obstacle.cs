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
            // Repeated euler writes on the X axis can flip the other angles near ±90, since Unity
            // re-derives them from the rotation.
            NewRot.x -= Speed * Time.deltaTime;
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
