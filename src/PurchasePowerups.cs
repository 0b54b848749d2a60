/*
 * Backs a buy button for one power-up type. Update dims and locks the button each frame unless the
 * stored credits cover the matching selection script's Price, and OnClickMe forwards the purchase
 * to that script. MakeItDisable sets None to switch it off, and SetBackToDefault restores
 * DefaultPowerup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasePowerups : MonoBehaviour
{
    public PowerUp_Controller.Powerups PowerUp;
    public CanvasGroup CG;

    public Powerup_Laser_Selection PLS;
    public Powerup_Jump_Selection PJS;
    public Powerup_Stop_Selection PSS;

    public PowerUp_Controller.Powerups DefaultPowerup;


    public void MakeItDisable()
    {
        PowerUp = PowerUp_Controller.Powerups.None;
    }

    public void SetBackToDefault()
    {
        PowerUp = DefaultPowerup;
    }

    void Update()
    {
        if(PowerUp == PowerUp_Controller.Powerups.Laser)
        {
            // For example, with 40 credits and a Price of 50, the button shows at 0.6 alpha and
            // ignores input; at 50 credits it is fully shown and usable.
            if(PlayerPrefs.GetInt("Credits",0) >= PLS.Price)
            {
                CG.alpha = 1;
                CG.interactable = true;
            }
            else
            {
                CG.alpha = 0.6f;
                CG.interactable = false;
            }
        }
        else if (PowerUp == PowerUp_Controller.Powerups.Jump)
        {
            if (PlayerPrefs.GetInt("Credits", 0) >= PJS.Price)
            {
                CG.alpha = 1;
                CG.interactable = true;
            }
            else
            {
                CG.alpha = 0.6f;
                CG.interactable = false;
            }
        }
        else if (PowerUp == PowerUp_Controller.Powerups.Stop)
        {
            if (PlayerPrefs.GetInt("Credits",0) >= PSS.Price)
            {
                CG.alpha = 1;
                CG.interactable = true;
            }
            else
            {
                CG.alpha = 0.6f;
                CG.interactable = false;
            }
        }
        else
        {
            // None keeps the button dimmed and locked.
            CG.alpha = 0.6f;
            CG.interactable = false;
        }
    }

    public void OnClickMe()
    {
        // This relies on the CanvasGroup lock set in Update, since the Buy methods do not check
        // credits. None does nothing.
        if(PowerUp == PowerUp_Controller.Powerups.Laser)
        {
            PLS.BuyNewLaser();
        }
        else if(PowerUp == PowerUp_Controller.Powerups.Jump)
        {
            PJS.BuyNewJump();
        }
        else if(PowerUp == PowerUp_Controller.Powerups.Stop)
        {
            PSS.BuyNewStop();
        }
    }
}
