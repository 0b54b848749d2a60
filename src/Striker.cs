/*
 * Moves this object back and forth between PosLeft and PosRight at SpeedMovement units per second,
 * heading first to whichever end CurrentTarget names.
 */
using UnityEngine;

public class Striker : MonoBehaviour 
{
    public enum Start_Pos
    {
        Left,
        Right
    }


    public float SpeedMovement;
    public Transform PosLeft;
    public Transform PosRight;

    public Start_Pos CurrentTarget;

	

	void Update () 
	{
        if (CurrentTarget == Start_Pos.Left)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, PosLeft.localPosition, 
                SpeedMovement * Time.deltaTime);

            // MoveTowards returns the target exactly once it is within one step, so this test
            // switches ends on arrival; Vector3 == also counts near-equal positions as equal.
            if (transform.localPosition == PosLeft.localPosition)
            {
                CurrentTarget = Start_Pos.Right;
            }
        }

        else
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, PosRight.localPosition,
                SpeedMovement * Time.deltaTime);

            if (transform.localPosition == PosRight.localPosition)
            {
                CurrentTarget = Start_Pos.Left;
            }
        }
	}
}
