/*
 * Puts the chosen flag texture from FC onto the player, hole and opponent renderers at start and,
 * when an opponent renderer exists, sets wind on the three cloths after 0.15 s. The player reads
 * Selected_Flag, and so does the opponent in single player; multiplayer reads OpponentFlag.
 */
using UnityEngine;

public class FlagAssigner : MonoBehaviour 
{
	public Renderer R_Player;
	public Renderer R_Opponent;
	public Renderer R_Player_Hole;
	public FlagsContainer FC;

	public Cloth cP, cO, Cph;

	public GameObject FlagOpponent;
	public GameObject FlagPlayer;
	public GameObject FlagPlayer_Hole;

	void Start () 
	{
		if (R_Player) 
			AssignPlayerFlag ();

		if (R_Opponent) 
		{
			AssignOpponentFlag ();
			Invoke ("AssignWind", 0.15f);
		}
	}
	void AssignWind()
	{
		// Each cloth gets the same push of 7 along this object's right axis with random gusts of
		// 1.5 along its forward axis, and is activated only after its wind is set.
		cP.externalAcceleration = 7 * transform.right;
		cP.randomAcceleration = 1.5f * transform.forward;

		cO.externalAcceleration = 7 * transform.right;
		cO.randomAcceleration = 1.5f * transform.forward;

		Cph.externalAcceleration = 7 * transform.right;
		Cph.randomAcceleration = 1.5f * transform.forward;

		cP.gameObject.SetActive (true);
		cO.gameObject.SetActive (true);
		Cph.gameObject.SetActive (true);
	}


	void AssignPlayerFlag()
	{		
		// The saved index is used as is, so it must lie within FC.Flags; no saved flag means index
		// 0.
		R_Player.material.mainTexture = FC.Flags [PlayerPrefs.GetInt ("Selected_Flag")];
		R_Player_Hole.material.mainTexture = FC.Flags [PlayerPrefs.GetInt ("Selected_Flag")];
		GameObject PoleObj = GameObject.Find ("pole");

		// A flag above 0 moves the hole flag onto the scene object named "pole" and hides the
		// pole; FlagPlayer is hidden in both branches.
		if (PlayerPrefs.GetInt ("Selected_Flag", 0) > 0) 
		{
			FlagPlayer.SetActive (false);

			if (PoleObj) 
			{
				FlagPlayer_Hole.transform.position = PoleObj.transform.position;
				PoleObj.SetActive (false);
				FlagPlayer_Hole.SetActive (true);
			}
		} 
		else 
		{
			FlagPlayer.SetActive (false);
		}

	}
	void AssignOpponentFlag()
	{
		// GameType 0 gives the opponent the player's own flag. In multiplayer FlagOpponent shows
		// only for an OpponentFlag above 0.
		if (PlayerPrefs.GetInt ("GameType", 0) == 0) 
		{ 
			R_Opponent.material.mainTexture = FC.Flags [PlayerPrefs.GetInt ("Selected_Flag")];

			if (PlayerPrefs.GetInt ("Selected_Flag", 0) > 0) 
			{
				FlagOpponent.SetActive (false);
			} 
			else 
			{
				FlagOpponent.SetActive (false);
			}

		} 
		else 
		{
			R_Opponent.material.mainTexture = FC.Flags [PlayerPrefs.GetInt ("OpponentFlag")];
			if (PlayerPrefs.GetInt ("OpponentFlag", 0) > 0) 
			{
				FlagOpponent.SetActive (true);
			} 
			else 
			{
				FlagOpponent.SetActive (false);
			}
		}
	}
}
