/*
 * Tracks up to two selected power-ups in two ordered slots and lays out their icons on a bar every
 * frame. The selection scripts call AddPowerUp and RemovePowerUp when the player taps a power-up,
 * and the in-use scripts call RemovePowerUp when a timer runs out. Update then reads the count and
 * the slots to move the bar, resize PowerupTry and grow or shrink each icon. OnPopup_Disabled
 * hands each selected power-up to its in-use script. PopupEnabled, which those scripts read,
 * pauses their countdowns while the popup is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUp_Controller : MonoBehaviour
{
    public enum Powerups
    {
        None,Laser,Jump,Stop
    }

    public int MaxActivePowerups;
    /// <summary>
    /// Number of filled slots, from 0 to 2. AddPowerUp fills slot 1 before slot 2, and
    /// RemovePowerUp shifts the survivor into slot 1. Update picks the layout from this value
    /// alone.
    /// </summary>
    public int CurrentActivePowerUps;

    /// <summary>
    /// Slot 1 holds the earlier pick. When two are held, its icon sits at PosCenter and slot 2's
    /// icon at PosRight_2.
    /// </summary>
    public Powerups PowerUp1;
    public Powerups PowerUp2;

    public Transform PowerupController;
    public Transform PowerupLaser;
    public Transform PowerupJump;
    public Transform PowerupStop;

    public RectTransform PowerupTry;

    /// <summary>
    /// The most an icon's scale vector may move per second. At 4, growing from zero to one (a
    /// length of about 1.73) takes about 0.43 seconds.
    /// </summary>
    public float SpeedScale;

    /// <summary>
    /// True between OnPopup_Enabled and OnPopup_Disabled. The in-use scripts freeze their timers
    /// while it is set.
    /// </summary>
    public bool PopupEnabled;

    public Powerup_Laser_InUse PLI;
    public Powerup_Jump_InUse PJI;
    public Powerup_Stop_InUse PSI;

    [Header("Positions")]

    public Transform PosLeft_2;
    public Transform PosLeft_1;
    public Transform PosCenter;
    public Transform PosRight_1;
    public Transform PosRight_2;

    public GameObject Tip1;
    public GameObject Tip2;
    public GameObject PowerupButton;
    public GameObject AdButton;
    public GameObject CloseButton;
    public Instruction_Manager IM;

    void Start()
    {
        // Icons start at zero scale so they can grow in once selected.
        PowerupJump.localScale = Vector3.zero;
        PowerupStop.localScale = Vector3.zero;
        PowerupLaser.localScale = Vector3.zero;
    }

    public void AddPowerUp(Powerups P)
    {
        // Fills the first empty slot. With both slots full the call does nothing, so callers check
        // the count first, as the selection scripts do.
        if(CurrentActivePowerUps == 0)
        {
            CurrentActivePowerUps = 1;
            PowerUp1 = P;
        }
        else if(CurrentActivePowerUps == 1)
        {
            CurrentActivePowerUps = 2;
            PowerUp2 = P;
        }
    }

    public void RemovePowerUp(Powerups P)
    {
        if(CurrentActivePowerUps == 2)
        {
            // With two held, the survivor moves to slot 1. Removing slot 1's type copies slot 2
            // into it; otherwise slot 2 is just cleared. For example, slots Laser, Jump with P =
            // Laser leave Jump, None. P is never compared with slot 2, so it is taken to be in one
            // of the slots.
            if(P == PowerUp1)
            {
                PowerUp1 = PowerUp2;
            }

            PowerUp2 = Powerups.None;
            CurrentActivePowerUps = 1;
        }
        else if(CurrentActivePowerUps == 1)
        {
            // With one held, both slots clear whatever P is. At zero the call does nothing.
            PowerUp1 = Powerups.None;
            PowerUp2 = Powerups.None;
            CurrentActivePowerUps = 0;
        }
    }

    void Update()
    {
        // The layout is set every frame from the count. The bar shifts left as icons are added,
        // and PowerupTry widens from 200 with none, to 250 with one, to 350 with two.
        if(CurrentActivePowerUps == 2)
        {
            PowerupController.position = PosLeft_2.position;
            PowerupTry.sizeDelta = new Vector2(350,50);
            Check_Powerup_2();
        }
        else if(CurrentActivePowerUps == 1)
        {
            PowerupController.position = PosLeft_1.position;
            PowerupTry.sizeDelta = new Vector2(250, 50);
            Check_Powerup_1();
        }
        else
        {
            PowerupController.position = PosCenter.position;
            PowerupTry.sizeDelta = new Vector2(200, 50);
            Check_Powerup_0();
        }

       
    }

    /// <summary>
    /// MoveTowards stops exactly at its target, so later frames leave the icons at zero.
    /// </summary>
    void Check_Powerup_0()
    {
        PowerupJump.localScale = Vector3.MoveTowards(PowerupJump.localScale,Vector3.zero,SpeedScale*Time.deltaTime);
        PowerupStop.localScale = Vector3.MoveTowards(PowerupStop.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        PowerupLaser.localScale = Vector3.MoveTowards(PowerupLaser.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
    }

    /// <summary>
    /// Only slot 1 matters here. The matching icon grows toward full scale and is placed at
    /// PosRight_1, while the other two shrink. Position snaps at once, but scale eases.
    /// </summary>
    void Check_Powerup_1()
    {
        if(PowerUp1 == Powerups.Jump)
        {
            PowerupJump.localScale = Vector3.MoveTowards(PowerupJump.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupJump.position = PosRight_1.position;
        }
        else
        {
            PowerupJump.localScale = Vector3.MoveTowards(PowerupJump.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        }

        if(PowerUp1 == Powerups.Stop)
        {
            PowerupStop.localScale = Vector3.MoveTowards(PowerupStop.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupStop.position = PosRight_1.position;
        }
        else
        {
            PowerupStop.localScale = Vector3.MoveTowards(PowerupStop.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        }

        if(PowerUp1 == Powerups.Laser)
        {
            PowerupLaser.localScale = Vector3.MoveTowards(PowerupLaser.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupLaser.position = PosRight_1.position;
        }
        else
        {
            PowerupLaser.localScale = Vector3.MoveTowards(PowerupLaser.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        }
    }

    /// <summary>
    /// An icon grows if either slot holds its type, placed at PosCenter for slot 1 or PosRight_2
    /// for slot 2; otherwise it shrinks. Slot 1 is tested first, so it decides the position if both
    /// slots held the same type.
    /// </summary>
    void Check_Powerup_2()
    {
        if (PowerUp1 == Powerups.Jump)
        {
            PowerupJump.localScale = Vector3.MoveTowards(PowerupJump.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupJump.position = PosCenter.position;
        }
        else if (PowerUp2 == Powerups.Jump)
        {
            PowerupJump.localScale = Vector3.MoveTowards(PowerupJump.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupJump.position = PosRight_2.position;
        }
        else
        {
            PowerupJump.localScale = Vector3.MoveTowards(PowerupJump.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        }

        if (PowerUp1 == Powerups.Stop)
        {
            PowerupStop.localScale = Vector3.MoveTowards(PowerupStop.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupStop.position = PosCenter.position;
        }
        else if (PowerUp2 == Powerups.Stop)
        {
            PowerupStop.localScale = Vector3.MoveTowards(PowerupStop.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupStop.position = PosRight_2.position;
        }
        else
        {
            PowerupStop.localScale = Vector3.MoveTowards(PowerupStop.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        }

        if (PowerUp1 == Powerups.Laser)
        {
            PowerupLaser.localScale = Vector3.MoveTowards(PowerupLaser.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupLaser.position = PosCenter.position;
        }
        else if (PowerUp2 == Powerups.Laser)
        {
            PowerupLaser.localScale = Vector3.MoveTowards(PowerupLaser.localScale, Vector3.one, SpeedScale * Time.deltaTime);
            PowerupLaser.position = PosRight_2.position;
        }
        else
        {
            PowerupLaser.localScale = Vector3.MoveTowards(PowerupLaser.localScale, Vector3.zero, SpeedScale * Time.deltaTime);
        }
    }

    public void OnPopup_Enabled()
    {
        // Tutorial path when the stored PowerUpInstructions and GameType values are both 0. Tip2
        // shows, and PowerupButton, AdButton and CloseButton hide. Powerup_Laser_Selection
        // continues this path when the laser is picked.
        if(PlayerPrefs.GetInt("PowerUpInstructions",0) == 0 && PlayerPrefs.GetInt("GameType",0) == 0)
        {
            Tip1.SetActive(false);
            Tip2.SetActive(true);
            AdButton.SetActive(false);
            PowerupButton.SetActive(false);
            CloseButton.SetActive(false);
        }
        PopupEnabled = true;
    }

    public void OnPopup_Disabled()
    {
        PopupEnabled = false;

        // Starts each power-up held in either slot. Each Start method acts only when its selection
        // is ReadyToUse, so one already Active keeps its timer rather than restarting and spending
        // another unit.
        if (CurrentActivePowerUps > 0)
        {
            if (PowerUp1 == Powerups.Laser || PowerUp2 == Powerups.Laser)
            {
                PLI.StartLaser();
            }

            if (PowerUp1 == Powerups.Jump || PowerUp2 == Powerups.Jump)
            {
                PJI.StartJump();
            }

            if (PowerUp1 == Powerups.Stop || PowerUp2 == Powerups.Stop)
            {
                PSI.StartStop();
            }
        }
    }
}
