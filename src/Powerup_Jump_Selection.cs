/*
 * Drives the Jump button in the power-up popup. Update mirrors the stored jump count into the
 * label and derives JumpState each frame. OnClickMe toggles the jump in the shared
 * PowerUp_Controller, and BuyNewJump trades credits for one more jump. Powerup_Jump_InUse starts
 * from ReadyToUse and sets isActive to hold the state at Active until its timer ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup_Jump_Selection : MonoBehaviour
{
    /// <summary>
    /// Empty means no stock, Ideal means available to pick, ReadyToUse means picked but not
    /// started, and Active means the timer is running.
    /// </summary>
    public enum Powerup_State
    {
        Empty,
        Ideal,
        ReadyToUse,
        Active
    }

    public Text T_Counter;
    public int Price;
    public int TotalJumps;
    public bool isActive;
    public int MaxTime;
    public PowerUp_Controller PC;
    public bool isSelected;
    public GameObject ImRight;

    public NotificationManager_PP NM;

    public Powerup_State JumpState;
    public Extra_Tracking ET;

    public AchievementHolder AH;


    void Start()
    {
        JumpState = Powerup_State.Ideal;
    }

    void Update()
    {
        TotalJumps = PlayerPrefs.GetInt("TotalJumps",0);
        T_Counter.text = TotalJumps.ToString();

        // State is rebuilt every frame, with Active taking precedence over ReadyToUse, then the
        // stock check. A direct write to JumpState elsewhere lasts only until this runs, unless
        // the matching flag is set too.
        if (isActive)
        {
            JumpState = Powerup_State.Active;
            ImRight.SetActive(true);
        }
        else if (isSelected)
        {
            JumpState = Powerup_State.ReadyToUse;
            ImRight.SetActive(true);
        }
        else
        {
            if (TotalJumps>0)
            {
                JumpState = Powerup_State.Ideal;
                ImRight.SetActive(false);
            }
            else
            {
                JumpState = Powerup_State.Empty;
                ImRight.SetActive(false);
            }
        }

        
    }

    public void BuyNewJump()
    {
        int a = PlayerPrefs.GetInt("Credits",0);
        // There is no credit check here; PurchasePowerups keeps its button locked while credits
        // are below Price. TotalJumps is the value last read in Update, so one is added to the
        // stored count.
        a -= Price;

        TotalJumps += 1;

        PlayerPrefs.SetInt("Credits",a);
        PlayerPrefs.SetInt("TotalJumps",TotalJumps);
        PlayerPrefs.Save();
        AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_GamePlay", "Jump_Ball");
        AH.AM.SubmitAchievement_PowerUpPurchase_Incremental();
    }

    public void OnClickMe()
    {
        // Tapping a picked jump unselects it and frees its slot without spending anything. A tap
        // while Active matches no branch and does nothing.
        if(JumpState == Powerup_State.ReadyToUse)
        {
            PC.RemovePowerUp(PowerUp_Controller.Powerups.Jump);
            isSelected = false;
        }
        else if(JumpState == Powerup_State.Ideal)
        {
            // Jump and Stop exclude each other, while Laser may pair with either. The exclusion is
            // checked before the two-slot limit.
            if (PC.PowerUp1 == PowerUp_Controller.Powerups.Stop || PC.PowerUp2 == PowerUp_Controller.Powerups.Stop)
            {
                NM.ShowNotification("Jump power up cannot be used with Stop power up selected!");
            }
            else if (PC.CurrentActivePowerUps < 2)
            {
                isSelected = true;
                PC.AddPowerUp(PowerUp_Controller.Powerups.Jump);
                ET.Jump_Used();
            }
            else
            {
                NM.ShowNotification("Maximum 2 power ups can be selected at a time!");
            }
        }
        else if(JumpState == Powerup_State.Empty)
        {
            NM.ShowNotification("Jump power up is empty!");
        }
    }
}
