/*
 * Switches from the shine effect to a blinking button while the shots left are between 1 and
 * MinShots.
 */
using UnityEngine;

public class MoreShotsGlow : MonoBehaviour 
{
    public ShineScript SS;
	public int MinShots;
	public UI_Manager UM;
	public Button_Blink BB;

	void Update()
	{
		if (UM.Shots_Left <= MinShots && UM.Shots_Left > 0)
		{
			SS.enabled = false;
			BB.enabled = true;
		} 
		else
		{
            SS.enabled = true;
			BB.enabled = false;
		}
	}
}
