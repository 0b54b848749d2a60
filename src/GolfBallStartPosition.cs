/*
 * Marks a start point with one of three layout types.
 */
using UnityEngine;

public class GolfBallStartPosition : MonoBehaviour 
{
	public Location_Type LocationType;

	public enum Location_Type
	{
		Horizontal,
		Vertical,
		Split


	}
}
