/*
 * Runs a selected Jump power-up once the popup closes. StartJump spends one stored jump and starts
 * a countdown of the selection's MaxTime seconds. Update drains the outline and shows a hand hint
 * while a jump is available; on expiry it hides the hint and frees the controller slot.
 * CheckForJump applies the upward push, at most once until AllowJumpAgain re-arms it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup_Jump_InUse : MonoBehaviour
{
    public PowerUp_Controller PC;
    public float T;
    public Powerup_Jump_Selection PJS;
    public bool hasNoted;
    public Image ImOutline;

    private int JumpDuration;

    public GameObject SwipeTouch;
    public Rigidbody Ball;
    public float JumpForce;

    public bool AllowedJump;
    public GameObject HandAnimation;

    public AchievementHolder AH;


    void Start()
    {
        AllowedJump = true;
    }

    public void StartJump()
    {
        // isActive is set too because the selection script rebuilds JumpState from its flags every
        // frame and would otherwise overwrite Active.
        if(PJS.JumpState == Powerup_Jump_Selection.Powerup_State.ReadyToUse)
        {
            PJS.JumpState = Powerup_Jump_Selection.Powerup_State.Active;

            SwipeTouch.SetActive(true);

            // The stored count drops here, on use, not when the player selects the power-up.
            PlayerPrefs.SetInt("TotalJumps",PlayerPrefs.GetInt("TotalJumps",0) - 1);
            PlayerPrefs.Save();

            hasNoted = false;
            PJS.isActive = true;
            PJS.isSelected = false;
            JumpDuration = PJS.MaxTime;
            T = JumpDuration;
          
        }
    }

    void Update()
    {
        if (PJS.JumpState == Powerup_Jump_Selection.Powerup_State.Active && !PC.PopupEnabled)
        {
            if (T > 0)
            {
                T -= Time.deltaTime;

                // Fraction of time left; for example, 2.5 s of 10 gives 0.25. With a MaxTime of 0,
                // T starts at 0 and the timer ends on its first frame without dividing.
                ImOutline.fillAmount = T / JumpDuration;

                if(Ball && !Ball.IsSleeping() && AllowedJump)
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
                // hasNoted makes the teardown run once, even if the state still reads Active on
                // later frames. The touch area is hidden only when InputType is 0.
                if (!hasNoted)
                {
                    if(PlayerPrefs.GetInt("InputType",1) == 0)
                    {
                        SwipeTouch.SetActive(false);
                    }
                    HandAnimation.SetActive(false);
                    hasNoted = true;
                    PJS.isActive = false;
                    PC.RemovePowerUp(PowerUp_Controller.Powerups.Jump);
                }
            }
        }
    }

    public void CheckForJump()
    {
        if (PJS.isActive && Ball && AllowedJump && !Ball.IsSleeping())
        {
            AH.AM.SubmitAchievement_PowerUpUse_Incremental();
            // VelocityChange adds JumpForce straight to the upward velocity, ignoring mass.
            this.Ball.AddForce(Vector3.up * JumpForce, ForceMode.VelocityChange);
            AllowedJump = false;
        }
    }

    public void AllowJumpAgain()
    {
        AllowedJump = true;
    }
}
