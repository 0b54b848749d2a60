/*
 * Slides two platforms along local X in mirror image, in the repeating cycle default, left,
 * default, right, with Platform1 and Platform2 heading to opposite ends. DefaultState, State_Left
 * and State_Right set the states and schedule one another by Invoke, and Count remembers which
 * side comes next. Update moves each platform toward the X of its state at Speed units per second.
 */
using UnityEngine;


public class MovingPlatforms : MonoBehaviour 
{
    public Transform Platform1;
    public Transform Platform2;

    public float X_Default;
    public float X_Left;
    public float X_Right;

    public float Speed;

    int State_1; //0=default, -1=left, 1=right;
    int State_2;
    int Count;

    public float DelayDefault;
    public float DelayState;

	void Start () 
    {
        State_1 = 0;
        State_2 = 0;

        Count = -1; //start with left

        DefaultState();
	}
	
	void Update () 
    {
        //Platform 1==================================
        Vector3 Pos_1 = Platform1.localPosition;

        if (State_1 == 1)
        {
            Pos_1.x = Mathf.MoveTowards(Pos_1.x, X_Right, Speed * Time.deltaTime);
        }

        else if (State_1 == -1)
        {
            Pos_1.x = Mathf.MoveTowards(Pos_1.x, X_Left, Speed * Time.deltaTime);
        }

        else
        {
            Pos_1.x = Mathf.MoveTowards(Pos_1.x, X_Default, Speed * Time.deltaTime);
        }

        Platform1.localPosition = Pos_1;


        //Platform 2=====================================
        Vector3 Pos_2 = Platform2.localPosition;

        if (State_2 == -1)
        {
            Pos_2.x = Mathf.MoveTowards(Pos_2.x, X_Left, Speed * Time.deltaTime);
        }
        else if (State_2 == 1)
        {
            Pos_2.x = Mathf.MoveTowards(Pos_2.x, X_Right, Speed * Time.deltaTime);
        }

        else
        {
            Pos_2.x = Mathf.MoveTowards(Pos_2.x, X_Default, Speed * Time.deltaTime);
        }

        Platform2.localPosition = Pos_2;
	}

    void DefaultState()
    {
        State_1 = 0;
        State_2 = 0;

        // Count -1 means the next side is left; State_Left sets it to 1 and State_Right sets it
        // back to -1, so the sides alternate after each default pause.
        if (Count == -1)
        {
            Invoke("State_Left", DelayDefault);
        }
        else
        {
            Invoke("State_Right", DelayDefault);
        }
    }

    void State_Left()
    {
        State_1 = -1;
        // Platform2 takes the opposite sign, so while Platform1 heads to X_Left, Platform2 heads
        // to X_Right.
        State_2 = 1;

        Count = 1;

        Invoke("DefaultState", DelayState);
    }

    void State_Right()
    {
        State_1 = 1;
        State_2 = -1;

        Count = -1;

        Invoke("DefaultState", DelayState);
    }
}
