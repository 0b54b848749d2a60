/*
 * Drives the Laser button in the power-up popup: per-frame state from the stored count and flags,
 * tap to toggle, and a purchase with credits. It also carries the tutorial. Button_Blink animates
 * the button until a tap or until the stored flags show the tutorial is done, and the first pick
 * advances the tips.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup_Laser_Selection : MonoBehaviour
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
    public int TotalLasers;
    public bool isActive;
    public int MaxTime;
    public PowerUp_Controller PC;
    public bool isSelected;
    public GameObject ImRight;

    public NotificationManager_PP NM;

    public GameObject Tip2;
    public GameObject Tip3;
    public GameObject CloseButton;

    public Button_Blink BB;

    /// <summary>
    /// Captured in Start so StopBlinling can restore the scale after the blink has changed it.
    /// </summary>
    private Vector3 DefaultScale;

    public Powerup_State LaserState;
    public Extra_Tracking ET;

    public AchievementHolder AH;


    void Start()
    {
        DefaultScale = transform.localScale;
        LaserState = Powerup_State.Ideal;
        // Blinking stops at once when PowerUpInstructions or GameType is 1, the opposite of the
        // tutorial condition used in OnClickMe and in the controller.
        if (PlayerPrefs.GetInt("PowerUpInstructions", 0) == 1 || PlayerPrefs.GetInt("GameType", 0) == 1)
        {
            StopBlinling();
        }
    }

    void Update()
    {
        TotalLasers = PlayerPrefs.GetInt("TotalLasers",0);
        T_Counter.text = TotalLasers.ToString();

        // Same precedence as the other selection scripts: Active, then ReadyToUse, then stock.
        if (isActive)
        {
            LaserState = Powerup_State.Active;
            ImRight.SetActive(true);
        }
        else if (isSelected)
        {
            LaserState = Powerup_State.ReadyToUse;
            ImRight.SetActive(true);
        }
        else
        {
            if (TotalLasers > 0)
            {
                LaserState = Powerup_State.Ideal;
                ImRight.SetActive(false);
            }
            else
            {
                LaserState = Powerup_State.Empty;
                ImRight.SetActive(false);
            }
        }

        
    }

    public void BuyNewLaser()
    {
        int a = PlayerPrefs.GetInt("Credits",0);
        // There is no credit check here; the buy button's lock in PurchasePowerups guards the
        // spend.
        a -= Price;

        TotalLasers += 1;

        PlayerPrefs.SetInt("Credits",a);
        PlayerPrefs.SetInt("TotalLasers",TotalLasers);
        PlayerPrefs.Save();
        AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_GamePlay", "Aim_Laser");
        AH.AM.SubmitAchievement_PowerUpPurchase_Incremental();
    }

    public void OnClickMe()
    {
        // Any tap stops the blink, even one that is then rejected.
        StopBlinling();

        if (LaserState == Powerup_State.ReadyToUse)
        {
            PC.RemovePowerUp(PowerUp_Controller.Powerups.Laser);
            isSelected = false;
        }
        else if(LaserState == Powerup_State.Ideal)
        {
            // Only the two-slot limit applies, since Laser has no exclusion with the others.
            if (PC.CurrentActivePowerUps < 2)
            {
                // Tutorial step: Tip3 replaces Tip2, CloseButton returns, and this object's
                // CanvasGroup (which must be present) stops taking input. Closing the popup then
                // starts the laser through the controller.
                if (PlayerPrefs.GetInt("PowerUpInstructions", 0) == 0 && PlayerPrefs.GetInt("GameType", 0) == 0)
                {
                    Tip2.SetActive(false);
                    Tip3.SetActive(true);
                    CloseButton.SetActive(true);
                    GetComponent<CanvasGroup>().interactable = false;
                }
                isSelected = true;
                PC.AddPowerUp(PowerUp_Controller.Powerups.Laser);
                ET.Laser_Used();
            }
            else
            {
                NM.ShowNotification("Maximum 2 power ups can be activated at a time!");
            }
        }
        else if(LaserState == Powerup_State.Empty)
        {
            NM.ShowNotification("Laser power up is empty!");
        }
    }

    private void StopBlinling()
    {
        // Turns off the blink and resets the scale it may have left mid-animation.
        BB.enabled = false;
        transform.localScale = DefaultScale;
    }
}
