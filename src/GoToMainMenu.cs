/*
 * After Duration seconds, sets the overlay image to Col_Trans and asks the scene's Loading_Manager
 * to load level 1 with 0.7 and two false flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToMainMenu : MonoBehaviour 
{
	public Image Im;
	public float Speed, Duration;
	public Color Col_Trans, Col_Opeq;

	Color Target_Color;
	public bool Allow;

	void Start () 
	{
		Invoke ("Load_Now", Duration);
	}
	
	void Set_Screen_Opeq()
	{
		Target_Color = Col_Opeq;
	}

	void Set_Screen_Trans()
	{
		Target_Color = Col_Trans;
	}

	void Load_Now()
	{
		Allow = false;
		Im.color = Col_Trans;
		FindObjectOfType<Loading_Manager> ().Load_Level (1, 0.7f, false, false);
	}
}
