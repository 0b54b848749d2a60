/*
 * Moves this object onto Target_Ball each frame by jumping, by stepping at Speed units per second,
 * or by easing in. Half a second after start it gives its TrailRenderer to the scene's
 * Ball_Fall_Control.
 */
using UnityEngine;

public class Ball_Follow : MonoBehaviour
{
    public Transform Target_Ball;
    public float Speed;
    public enum Propogation
    {
        Sudden,
        MoveTowards,
        Lerp
    };
    public Propogation PropogationType;


    private Ball_Fall_Control BFC;


    void Start()
    {
        GetComponent<Camera_Rotation>().enabled = false;
        Invoke("AssignTrail", 0.5f);
    }


    void AssignTrail()
    {
        BFC = FindObjectOfType<Ball_Fall_Control>();
        if ( BFC )
        {
            BFC.TR = GetComponent<TrailRenderer>();
        }
    }

    void Update()
    {
        if (Target_Ball)
        {
            if (PropogationType == Propogation.MoveTowards)
            {
                transform.position = Vector3.MoveTowards(transform.position, Target_Ball.position, Speed * Time.deltaTime);
            }
            else if (PropogationType == Propogation.Lerp)
            {
                // The fraction is Speed*0.15*deltaTime; for example, Speed 10 at 60 fps gives
                // 0.025, closing 2.5% of the remaining gap each frame.
                transform.position = Vector3.Lerp(transform.position, Target_Ball.position, Speed * 0.15f * Time.deltaTime);
            }
            else
            {
                transform.position = Target_Ball.position;
            }
        }
    }
}
