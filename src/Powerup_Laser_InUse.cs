/*
 * Runs a selected Laser power-up. StartLaser spends one stored laser, turns on the prediction line
 * through Input_Control and starts a MaxTime countdown. Update drains the outline; when time is
 * up, it clears the selection, frees the controller slot and turns the line off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup_Laser_InUse : MonoBehaviour
{
    public Input_Control IC;
    public PowerUp_Controller PC;
    public float T;
    public Powerup_Laser_Selection PLS;
    public bool hasNoted;
    public Image ImOutline;

    private int LaserDuration;

    public AchievementHolder AH;


    public void StartLaser()
    {
        if(PLS.LaserState == Powerup_Laser_Selection.Powerup_State.ReadyToUse)
        {
            PlayerPrefs.SetInt("TotalLasers",PlayerPrefs.GetInt("TotalLasers",0) - 1);
            PlayerPrefs.Save();
            PLS.LaserState = Powerup_Laser_Selection.Powerup_State.Active;
            hasNoted = false;
            PLS.isActive = true;
            PLS.isSelected = false;
            IC.EnablePredctinoLine();
            LaserDuration = PLS.MaxTime;
            T = LaserDuration;
            // The use achievement is counted at start, whereas Jump and Stop count it when the
            // ball is pushed or stopped.
            AH.AM.SubmitAchievement_PowerUpUse_Incremental();
        }
    }


    void Update()
    {
        // The countdown pauses while IC reports completion or the popup is open.
        if (!IC.IsCompleted && PLS.LaserState == Powerup_Laser_Selection.Powerup_State.Active && !PC.PopupEnabled)
        {
            if (T > 0)
            {
                T -= Time.deltaTime;

                ImOutline.fillAmount = T / LaserDuration;
            }
            else
            {
                // Runs the teardown once, so the slot is not removed twice.
                if (!hasNoted)
                {
                    hasNoted = true;
                    PLS.isActive = false;
                    PC.RemovePowerUp(PowerUp_Controller.Powerups.Laser);
                    IC.DisablePredctionLine();
                }
            }
        }
    }
}
