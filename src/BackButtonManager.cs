/*
 * Stores scene kind, game state and a UI_Manager for back-button handling; OnBackDetected only
 * tests for the gameplay scene and does nothing.
 */
using UnityEngine;

public class BackButtonManager : MonoBehaviour
{
	public enum Scene_Type
	{
		MainMenu,
		Store,
		GamePlay
	};

	public Scene_Type SceneType;

	public enum Game_Sate
	{
		Walkthrough,
		GamePlay,
		Result
	};

	public Game_Sate GameState;

	public UI_Manager UM;

	void Start ()
	{

	}

	void Update ()
	{
	}

	void OnBackDetected ()
	{
		if (SceneType == Scene_Type.GamePlay)
		{

		}
	}

}
