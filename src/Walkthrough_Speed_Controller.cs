using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles a speed setting among three states, derives New_Speed from Current_Speed and writes a
/// label made of the translated text at index 189 plus a multiplier.
/// </summary>
public class Walkthrough_Speed_Controller : MonoBehaviour {
	public Text TxtSpeed;
	int Speed_Type;
	float Current_Speed;
	float New_Speed;
	public float Level_Num;

	void Awake () {

		
	}
	void Start(){
		
	}
	
	void Get_Speed () {
		Apply_Next_Speed ();
	}

	/// <summary>
	/// Speed_Type starts at 0, so the first call gives 1 with the normal speed, the next gives 2
	/// with the 1.5 factor, then 0 with half speed, then it repeats.
	/// </summary>
	public void Apply_Next_Speed(){
		if (Speed_Type == 1) {
			Speed_Type = 2;
			Apply_Speed_Double ();
		} else if (Speed_Type == 2) {
			Speed_Type = 0;
			Apply_Speed_Half ();
		} else {
			Speed_Type = 1;
			Apply_Speed_Normal ();
		}
	}

	void Apply_Speed_Normal(){
		// With Current_Speed 2, this state gives 2, the double state gives 3 and the half state
		// gives 1.
		New_Speed = Current_Speed;
		TxtSpeed.text = DynamicTranslation.TranslateTextOnIndex (189) + " : x2";
	}

	void Apply_Speed_Half(){
		New_Speed = Current_Speed * 0.5f;
		TxtSpeed.text = DynamicTranslation.TranslateTextOnIndex (189) + " : x1";
	}
	
	void Apply_Speed_Double(){
		New_Speed = Current_Speed * 1.5f;
		TxtSpeed.text = DynamicTranslation.TranslateTextOnIndex (189) + " : x3";
	}
}
