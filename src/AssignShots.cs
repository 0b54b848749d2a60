/*
 * Holds a number, a ShotsList reference and a difficulty; its two methods have empty bodies.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AssignShots : MonoBehaviour 
{
	public int MyNumber;
	public ShotsList SL;
	public ShotsList.Level_Difficulty MyDifficulty;

	void OnEnable()
	{
	}

	void Start () 
	{
	}
}
