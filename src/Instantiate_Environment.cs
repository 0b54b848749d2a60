/*
 * Picks the environment at start. GameType 1, or GameType 0 with level 20 or lower, spawns EnvNew
 * and copies four Positions_New positions onto Positions. Other GameType 0 levels spawn EnvMain,
 * and any other GameType spawns nothing.
 */
using UnityEngine;

public class Instantiate_Environment : MonoBehaviour {
	
	public GameObject EnvMain;
	public GameObject EnvNew;


	public Transform[] Positions;
	public Transform[] Positions_New;

	void Start () {
		if(PlayerPrefs.GetInt("GameType", 0) == 1){
			Instantiate(EnvNew);

			Positions[0].position = Positions_New[0].position;
			Positions[1].position = Positions_New[1].position;
			Positions[2].position = Positions_New[2].position;
			Positions[3].position = Positions_New[3].position;
		}
		else if(PlayerPrefs.GetInt("GameType", 0) == 0){
			if(PlayerPrefs.GetInt("Selected_Level") <= 20){
				Instantiate(EnvNew);

				Positions[0].position = Positions_New[0].position;
				Positions[1].position = Positions_New[1].position;
				Positions[2].position = Positions_New[2].position;
				Positions[3].position = Positions_New[3].position;
			}
			else{
				Instantiate(EnvMain);
			}
		}

	}
}
