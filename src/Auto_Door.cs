/*
 * Moves a door along Y: Change_Target swaps the target between Pos_Up and Pos_Down every Delay
 * seconds, and Update slides the door toward it.
 */
using UnityEngine;


public class Auto_Door : MonoBehaviour 
{
    public Transform Door;
    public Transform Pos_Up;
    public Transform Pos_Down;

    Vector3 Target_Pos;
    Vector3 New_Pos;

    float Speed = 2.5f;
    float Delay = 1f;

	void Start () 
    {
        Target_Pos = Pos_Up.localPosition;
        Invoke("Change_Target", Delay);

        New_Pos = Door.localPosition;
	}
	
	void Update () 
    {

        // Only Y moves; X and Z keep the door's starting local position, copied into New_Pos once
        // in Start.
        New_Pos.y = Mathf.MoveTowards(New_Pos.y, Target_Pos.y, Speed * Time.deltaTime);
        Door.localPosition = New_Pos;
	}

    void Change_Target()
    {
        if (Target_Pos == Pos_Up.localPosition)
        {
            Target_Pos = Pos_Down.localPosition;
        }
        else
        {
            Target_Pos = Pos_Up.localPosition;
        }

        Invoke("Change_Target", Delay);
    }
}
