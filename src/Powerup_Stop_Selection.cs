/*
 * Drives the Stop button in the power-up popup. Update mirrors the stored stop count into the
 * label and derives StopState each frame. OnClickMe toggles Stop in the shared PowerUp_Controller,
 * and BuyNewStop trades credits for one more stop. Powerup_Stop_InUse starts from ReadyToUse and
 * sets isActive to hold Active until its timer ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup_Stop_Selection : MonoBehaviour
{
    public enum Powerup_State
    {
        Empty,
        Ideal,
        ReadyToUse,
        Active
    }

    public Text T_Counter;
    public int Price;
    public int TotalStops;
    public bool isActive;
    public int MaxTime;
    public PowerUp_Controller PC;
    public bool isSelected;
    public GameObject ImRight;

    public NotificationManager_PP NM;

    public Powerup_State StopState;
    public Extra_Tracking ET;

    public AchievementHolder AH;


    void Start()
    {
        StopState = Powerup_State.Ideal;
    }

    void Update()
    {
        TotalStops = PlayerPrefs.GetInt("TotalStops",0);
        T_Counter.text = TotalStops.ToString();

        // Rebuilt every frame with Active taking precedence over ReadyToUse, then the stock check.
        // Direct writes to StopState elsewhere last only until this runs, unless the matching flag
        // is also set.
        if (isActive)
        {
            StopState = Powerup_State.Active;
            ImRight.SetActive(true);
        }
        else if (isSelected)
        {
            StopState = Powerup_State.ReadyToUse;
            ImRight.SetActive(true);
        }
        else
        {
            if (TotalStops > 0)
            {
                StopState = Powerup_State.Ideal;
                ImRight.SetActive(false);
            }
            else
            {
                StopState = Powerup_State.Empty;
                ImRight.SetActive(false);
            }
        }

        
    }

    public void BuyNewStop()
    {
        int a = PlayerPrefs.GetInt("Credits",0);
        // There is no credit check here; the lock in PurchasePowerups guards it. TotalStops was
        // read in Update, so the stored count rises by one.
        a -= Price;

        TotalStops += 1;

        PlayerPrefs.SetInt("Credits",a);
        PlayerPrefs.SetInt("TotalStops",TotalStops);
        PlayerPrefs.Save();
        AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_GamePlay", "Stop_Ball");
        AH.AM.SubmitAchievement_PowerUpPurchase_Incremental();
    }

    public void OnClickMe()
    {
        // Unselects without spending. A tap while Active matches no branch and does nothing.
        if(StopState == Powerup_State.ReadyToUse)
        {
            PC.RemovePowerUp(PowerUp_Controller.Powerups.Stop);
            isSelected = false;
        }
        else if(StopState == Powerup_State.Ideal)
        {
            // Stop and Jump exclude each other, tested before the two-slot limit.
            if (PC.PowerUp1 == PowerUp_Controller.Powerups.Jump || PC.PowerUp2 == PowerUp_Controller.Powerups.Jump)
            {
                NM.ShowNotification("Stop power up cannot be used with Jump power up selected!");
            }
            else if (PC.CurrentActivePowerUps < 2)
            {
                isSelected = true;
                PC.AddPowerUp(PowerUp_Controller.Powerups.Stop);
                ET.Stop_Used();
            }
            else
            {
                NM.ShowNotification("Maximum 2 power ups can be activated at a time!");
            }
        }
        else if(StopState == Powerup_State.Empty)
        {
            NM.ShowNotification("Stop power up is empty!");
        }
    }
}
