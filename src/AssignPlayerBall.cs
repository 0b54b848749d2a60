/*
 * Wires this ball into the scene when AssignBallNow is called: it publishes itself as the static
 * player ball, hands its transform and Rigidbody to each holder on Ball_Container, and sets up
 * fall detection.
 */
using UnityEngine;

public class AssignPlayerBall : MonoBehaviour
{

    public Ball_Container BCo;
    public Ball_Fall_Control BFC;

    public void AssignBallNow()
    {

        Ball_Container.Ball = gameObject;
        BCo = FindObjectOfType<Ball_Container>();
        BCo.BF.Target_Ball = transform;
        BCo.IC.Ball = transform;
        
        BCo.IC.BallR = GetComponent<Rigidbody>();
        BCo.SG.Ball = gameObject;
        
        BCo.PSI.Ball = GetComponent<Rigidbody>();
        BCo.PJI.Ball = GetComponent<Rigidbody>();

        if (BFC)
        {
            BFC.UM = FindObjectOfType<UI_Manager>();
            BFC.IC = FindObjectOfType<Input_Control>();
            // After one second, the Fall_Detector object's height becomes the fall threshold and
            // watching starts.
            Invoke("GetFallDetector", 1);
        }
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().maxAngularVelocity = 400;
        }
    }


    void GetFallDetector()
    {
        BFC.MinHeight = GameObject.FindWithTag("Fall_Detector").transform.position.y;
        BFC.StartNow();
    }
}
