/*
 * Moves any object tagged Ball_1 that enters the trigger straight to the position of Pos.
 */
using UnityEngine;


public class Portal_Script : MonoBehaviour 
{
    public Transform Pos;

    Rigidbody R;

    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.tag == "Ball_1")
        {
            C.transform.position = Pos.position;
        }
    }

    void Put_Now()
    {
    }
}
