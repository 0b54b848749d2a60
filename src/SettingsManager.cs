using UnityEngine;

/// <summary>
/// The settings panel's logic in the gameplay scene. Writes the control choices that
/// Input_Control, UI_Manager and the instruction screens read.
/// </summary>
public class SettingsManager : MonoBehaviour
{
    /// <summary>
    /// 0 selects button controls, 1 swipe, saved as "InputType".
    /// </summary>
    public void OnControlsChanged(int controlType)
    {
        PlayerPrefs.SetInt("InputType", controlType);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Puts the control buttons on the right: "ControlSide" 1, where 0 means left.
    /// </summary>
    public void SetSide_Right()
    {
        PlayerPrefs.SetInt("ControlSide", 1);
        PlayerPrefs.Save();
    }
}
