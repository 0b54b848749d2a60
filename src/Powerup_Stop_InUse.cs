/*
 * Runs a selected Stop power-up, in the same way the jump script runs Jump. StartStop spends one
 * stored stop and starts a MaxTime countdown. Update drains the outline and shows a hand hint
 * while a stop is available; on expiry it hides the hint and frees the slot. CheckForStop acts on
 * the ball while the power-up is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup_Stop_InUse : MonoBehaviour
{
    public PowerUp_Controller PC;
    public float T;
    public Powerup_Stop_Selection PJS;
    public bool hasNoted;
    public Image ImOutline;

    private int StopDuration;

    public GameObject SwipeTouch;
    public Rigidbody Ball;
    public GameObject HandAnimation;

    public bool AllowedStop;

    public AchievementHolder AH;


    void Start()
    {
        AllowedStop = true;
    }

    public void StartStop()
    {
        // Only ReadyToUse starts. isActive keeps the selection script reporting Active on later
        // frames.
        if(PJS.StopState == Powerup_Stop_Selection.Powerup_State.ReadyToUse)
        {
            PJS.StopState = Powerup_Stop_Selection.Powerup_State.Active;

            SwipeTouch.SetActive(true);

            PlayerPrefs.SetInt("TotalStops",PlayerPrefs.GetInt("TotalStops",0) - 1);
            PlayerPrefs.Save();

            hasNoted = false;
            PJS.isActive = true;
            PJS.isSelected = false;
            StopDuration = PJS.MaxTime;
            T = StopDuration;
            
        }
    }

    void Update()
    {
        if (PJS.StopState == Powerup_Stop_Selection.Powerup_State.Active && !PC.PopupEnabled)
        {
            if (T > 0)
            {
                T -= Time.deltaTime;

                // T is a float and StopDuration an int, so this is floating-point division.
                ImOutline.fillAmount = T / StopDuration;

                if (Ball && !Ball.IsSleeping() && AllowedStop)
                {
                    HandAnimation.SetActive(true);
                }
                else
                {
                    HandAnimation.SetActive(false);
                }
            }
            else
            {
                // Runs the teardown once; the touch area hides only when InputType is 0.
                if (!hasNoted)
                {
                    if (PlayerPrefs.GetInt("InputType", 1) == 0)
                    {
                        SwipeTouch.SetActive(false);
                    }
                    HandAnimation.SetActive(false);
                    hasNoted = true;
                    PJS.isActive = false;
                    PC.RemovePowerUp(PowerUp_Controller.Powerups.Stop);
                }
            }
        }
    }

    /// <summary>
    /// Unlike CheckForJump, this ignores AllowedStop and the ball's sleep state, so it acts on each
    /// call while active. AllowedStop only hides the hand hint. The ball is made kinematic and back
    /// again within the call, and the achievement counts each time.
    /// </summary>
    public void CheckForStop()
    {
        if (PJS.isActive && Ball)
        {
            AllowedStop = false;
            Ball.isKinematic = true;
            Ball.isKinematic = false;
            AH.AM.SubmitAchievement_PowerUpUse_Incremental();
        }
    }
}
