/*
 * Runs the first-play tutorial tips for movement (on-screen buttons or swipe, horizontal or
 * vertical) and for shooting, then a separate power-up tutorial, and uses PlayerPrefs flags to
 * remember which tips have been seen. CheckForInstructions picks the first tip from InputType and
 * Selected_Level. Each OnClick handler saves its flag, hides its tip and moves on to the shoot
 * tip, the vertical tip, or CompletedInstructions. While a tip is up, canvas sortingOrder values
 * put the highlighted canvas above the overlay canvas at 2 and the rest below it, and
 * GraphicRaycasters are switched so that only the highlighted canvas takes clicks.
 * EnableNormalGamePlay puts the orders, raycasters, panels and pause input back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Instruction_Manager : MonoBehaviour
{
    /// <summary>
    /// During tips this canvas sits at sortingOrder 2, so canvases set to 3 or 4 draw above it and
    /// canvases set to 1 draw beneath it.
    /// </summary>
    public Canvas C_Overlay;
    public Canvas C_ButtonsHorizontal, C_ButtonsVertical, C_SwipeHorizontal, C_SwipeVertical, C_Shoot, C_Swipe;
    public GameObject Tip_Buttons_H, Tip_Buttons_V, Tip_Shoot;
    public GraphicRaycaster PauseGR;

    /// <summary>
    /// Set true by every Show_ method and cleared only in EnableNormalGamePlay.
    /// </summary>
    public bool isInstructionShowing;

    public Text T_Button, T_Swipe;

    /// <summary>
    /// These images get ColOpeq while the vertical-button tip is shown and ColTrans otherwise,
    /// through MakeButtonsOpeq and MakeButtonsTransparent.
    /// </summary>
    public List<Image> UpDownButtons;
    public Color ColTrans, ColOpeq;
    public UI_Manager UM;
    public Input_Control IC;

    public GameObject PopupPowerUps;
    public Canvas C_Powerups;
    public GameObject Tip1;
    public GameObject Tip3;
    public GameObject PanelUp_SP, PanelUp_MP;
    public PurchasePowerups PP_1, PP_2, PP_3;

    /// <summary>
    /// CG1 and CG2 are dimmed to 0.6 alpha and made non-interactable during the power-up tutorial;
    /// CG3 is only ever set interactable, in EnableNormalGamePlay.
    /// </summary>
    public CanvasGroup CG1;
    public CanvasGroup CG2;
    public CanvasGroup CG3;

    public GameObject PowerupButton, AdButton;

    public ShineScript SS;
    public Button_Blink BB;

    void Awake()
    {
        // Every tip starts hidden, so nothing shows until CheckForInstructions or
        // CheckForPowerUpInstructions turns one on.
        C_Overlay.gameObject.SetActive(false);
        C_SwipeHorizontal.gameObject.SetActive(false);
        C_SwipeVertical.gameObject.SetActive(false);
        PopupPowerUps.SetActive(false);
        Tip_Buttons_H.SetActive(false);
        Tip_Buttons_V.SetActive(false);
        Tip_Shoot.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // BB stays disabled in GameType 1, or once the power-up tutorial has been saved as done.
        if (PlayerPrefs.GetInt("GameType", 0) == 1 || PlayerPrefs.GetInt("PowerUpInstructions", 0) == 1)
        {
            BB.enabled = false;
        }
    }

    void MakeButtonsOpeq()
    {
        foreach(Image Im in UpDownButtons)
        {
            Im.color = ColOpeq;
        }
    }
    void MakeButtonsTransparent()
    {
        foreach (Image Im in UpDownButtons)
        {
            Im.color = ColTrans;
        }
    }

    public void CheckForInstructions()
    {

        // InputType 0 takes the on-screen-button tips; any other value takes the swipe tips,
        // including the default of 1 when the key was never set.
        if(PlayerPrefs.GetInt("InputType", 1)==0)
        {
            // Levels below 3 get the horizontal tip and level 3 and above get the vertical one; an
            // unset Selected_Level defaults to 1, so it counts as horizontal.
            if (PlayerPrefs.GetInt("Selected_Level", 1) < 3)
            {
                if (PlayerPrefs.GetInt("Instructions_ButtonsH", 0) == 0)
                {
                    // for horizontal shoot instruction
                    if(PlayerPrefs.GetInt("Instructions_Shoot",0)==1)
                    {
                        // With the shoot tip already done, OnClick_HorizontalButtons goes straight
                        // to CompletedInstructions at these levels, so this tip is the last step
                        // and its button text changes to match.
                        T_Button.text = "Got it";
                    }
                    Show_Button_Horizontal();
                }
                else
                {
                   
                    CompletedInstructions();
                }

            }
            else
            {
                // From this path a level 3+ player sees only the vertical tip; the horizontal tip
                // is not shown first.
                if (PlayerPrefs.GetInt("Instructions_ButtonsV", 0) == 0)
                {
                    Show_ButtonVertical();
                }
                else
                {
                    CompletedInstructions();
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Selected_Level", 1) < 3)
            {
                if (PlayerPrefs.GetInt("Instructions_SwipeH", 0) == 0)
                {
                    if (PlayerPrefs.GetInt("Instructions_Shoot", 0) == 1)
                    {
                        // Same as the button case: with shooting already learned,
                        // OnClick_HorizontalSwipe ends the sequence here, so the label changes.
                        T_Swipe.text = "Got it";
                    }
                    Show_SwipeHorizontal();
                }
                else
                {
                   
                    CompletedInstructions();
                }

            }
            else
            {
                if (PlayerPrefs.GetInt("Instructions_SwipeV", 0) == 0)
                {
                    Show_SwipeVertical();
                }
                else
                {
                    CompletedInstructions();
                }
            }
        }
        
        
    }

    /// <summary>
    /// The horizontal-button canvas goes to 3, above the overlay at 2, and the power-up and shoot
    /// canvases go to 1 with their raycasters off, so only the horizontal buttons respond.
    /// </summary>
    void Show_Button_Horizontal()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 1) // game mode
        {
            // EnableNormalGamePlay does not set StartTime back; afterwards the timer goes through
            // IC.CheckForTimer, and only when UM.TimerStartedOnce is set.
            UM.StartTime = false;
        }
        Tip_Buttons_H.SetActive(true);
        C_Overlay.gameObject.SetActive(true);

        C_Powerups.sortingOrder = 1;
        C_ButtonsHorizontal.sortingOrder = 3;
        C_Overlay.sortingOrder = 2;
        C_Shoot.sortingOrder = 1;

        C_Powerups.GetComponent<GraphicRaycaster>().enabled = false;
        C_ButtonsHorizontal.GetComponent<GraphicRaycaster>().enabled = true;
        C_Shoot.GetComponent<GraphicRaycaster>().enabled = false;

        isInstructionShowing = true;
        PauseGR.enabled = false;
    }
    void Show_ButtonVertical()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 1) // game mode
        {
            UM.StartTime = false;
        }
        // The up/down images stay opaque only while this tip is up; OnClick_VerticalButtons and
        // EnableNormalGamePlay set them back to ColTrans.
        MakeButtonsOpeq();
        Tip_Buttons_V.SetActive(true);
        C_Overlay.gameObject.SetActive(true);

        C_Powerups.sortingOrder = 1;
        C_ButtonsVertical.sortingOrder = 3;
        C_Overlay.sortingOrder = 2;
        C_Shoot.sortingOrder = 1;
        // The horizontal-button canvas is also pushed under the overlay here and stops taking
        // clicks; Show_Button_Horizontal does not touch the vertical canvas.
        C_ButtonsHorizontal.sortingOrder = 1;

        C_Powerups.GetComponent<GraphicRaycaster>().enabled = false;
        C_ButtonsVertical.GetComponent<GraphicRaycaster>().enabled = true;
        C_Shoot.GetComponent<GraphicRaycaster>().enabled = false;
        C_ButtonsHorizontal.GetComponent<GraphicRaycaster>().enabled = false;

        isInstructionShowing = true;
        PauseGR.enabled = false;
    }
    void Show_Shoot()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 1) // game mode
        {
            UM.StartTime = false;
        }
        Tip_Shoot.SetActive(true);
        C_Overlay.gameObject.SetActive(true);

        C_Powerups.sortingOrder = 1;
        C_Shoot.sortingOrder = 3;
        C_Overlay.sortingOrder = 2;

        C_Shoot.GetComponent<GraphicRaycaster>().enabled = true;
        C_Powerups.GetComponent<GraphicRaycaster>().enabled = false;
        // In button mode both button canvases drop below the overlay and stop raycasting. In swipe
        // mode only C_Swipe's raycaster is turned off, and its sortingOrder is left as it was.
        if (PlayerPrefs.GetInt("InputType", 1) == 0)
        {
            C_ButtonsHorizontal.sortingOrder = 1;
            C_ButtonsVertical.sortingOrder = 1;
            C_ButtonsHorizontal.GetComponent<GraphicRaycaster>().enabled = false;
            C_ButtonsVertical.GetComponent<GraphicRaycaster>().enabled = false;
        }
        else
        {
            C_Swipe.GetComponent<GraphicRaycaster>().enabled = false;
        }

        isInstructionShowing = true;
        PauseGR.enabled = false;
    }
    void Show_SwipeHorizontal()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 1) // game mode
        {
            UM.StartTime = false;
        }

        C_SwipeHorizontal.gameObject.SetActive(true);
        C_Overlay.gameObject.SetActive(true);

        C_Powerups.sortingOrder = 1;
        C_SwipeHorizontal.sortingOrder = 3;
        // C_Swipe at 4 sits above the tip canvas at 3 and keeps its raycaster enabled, so swipes
        // still reach it while the tip is shown.
        C_Swipe.sortingOrder = 4;
        C_Overlay.sortingOrder = 2;
        C_Shoot.sortingOrder = 1;

        C_Powerups.GetComponent<GraphicRaycaster>().enabled = false;
        C_Swipe.GetComponent<GraphicRaycaster>().enabled = true;
        C_SwipeHorizontal.GetComponent<GraphicRaycaster>().enabled = true;
        C_Shoot.GetComponent<GraphicRaycaster>().enabled = false;

        isInstructionShowing = true;
        PauseGR.enabled = false;
    }
    void Show_SwipeVertical()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 1) // game mode
        {
            UM.StartTime = false;
        }
        C_SwipeVertical.gameObject.SetActive(true);
        C_Overlay.gameObject.SetActive(true);

        C_Powerups.sortingOrder = 1;
        C_SwipeVertical.sortingOrder = 3;
        C_Swipe.sortingOrder = 4;
        C_Overlay.sortingOrder = 2;
        C_Shoot.sortingOrder = 1;

        C_Powerups.GetComponent<GraphicRaycaster>().enabled = false;
        C_Swipe.GetComponent<GraphicRaycaster>().enabled = true;
        C_SwipeVertical.GetComponent<GraphicRaycaster>().enabled = true;
        C_Shoot.GetComponent<GraphicRaycaster>().enabled = false;

        isInstructionShowing = true;
        PauseGR.enabled = false;
    }

    // On Click Instruction
    public void OnClick_HorizontalButtons()
    {
        Tip_Buttons_H.SetActive(false);
        C_Overlay.gameObject.SetActive(false);
        // The flag is saved before the next tip starts, so a restart at this point does not show
        // the same tip again.
        PlayerPrefs.SetInt("Instructions_ButtonsH", 1);
        PlayerPrefs.Save();

        
        // for preference levels 1 and 2
        if (PlayerPrefs.GetInt("Selected_Level", 1) < 3)
        {
            if (PlayerPrefs.GetInt("Instructions_Shoot", 0) == 0)
            {
                Show_Shoot();
            }
            else
            {
                CompletedInstructions();
            }
            

        }
        else
        {
            // At level 3 and above the vertical tip follows without checking
            // Instructions_ButtonsV.
            Show_ButtonVertical();
        }
    }

    public void OnClick_VerticalButtons()
    {
        Tip_Buttons_V.SetActive(false);
        C_Overlay.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Instructions_ButtonsV", 1);
        PlayerPrefs.Save();

        if (PlayerPrefs.GetInt("Instructions_Shoot", 0) == 0)
        {
            Show_Shoot();
        }
        else
        {
            CompletedInstructions();
        }
        // This runs after the next step is already set up; Show_Shoot does not change these
        // colours, so the buttons go back to transparent during the shoot tip too.
        MakeButtonsTransparent();
    }

    public void OnClick_HorizontalSwipe()
    {
        C_SwipeHorizontal.gameObject.SetActive(false);
        C_Overlay.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Instructions_SwipeH", 1);
        PlayerPrefs.Save();

        if (PlayerPrefs.GetInt("Selected_Level", 1) < 3)
        {
            if (PlayerPrefs.GetInt("Instructions_Shoot", 0) == 0)
            {
                Show_Shoot();
            }
            else
            {
                CompletedInstructions();
            }
            
        }
        else
        {
            // As with buttons, level 3+ goes on to the vertical swipe tip without checking
            // Instructions_SwipeV.
            Show_SwipeVertical();
        }

    }

    public void OnClick_VerticalSwipe()
    {
        C_SwipeVertical.gameObject.SetActive(false);
        C_Overlay.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Instructions_SwipeV", 1);
        PlayerPrefs.Save();

        if (PlayerPrefs.GetInt("Instructions_Shoot", 0) == 0)
        {
            Show_Shoot();
        }
        else
        {
            CompletedInstructions();
        }

    }

    public void OnClick_Shoot()
    {
        Tip_Shoot.SetActive(false);
        // This tip hides the overlay through its FadeOutOverlay component rather than with
        // SetActive(false) like the other handlers.
        C_Overlay.gameObject.GetComponent<FadeOutOverlay>().DisableNow();

        PlayerPrefs.SetInt("Instructions_Shoot", 1);
        PlayerPrefs.Save();


        CompletedInstructions();

        
    }

    /// <summary>
    /// While the power-up popup is active, gameplay is not restored here; that happens in a later
    /// EnableNormalGamePlay call, such as the one in OnPowerUpInstructionShown.
    /// </summary>
    void CompletedInstructions()
    {  
        if(!PopupPowerUps.activeSelf)
        EnableNormalGamePlay();
    }

    public void CheckForPowerUpInstructions()
    {
        // The level test is strict: level 4 with the flag at 0 in GameType 0 starts the tutorial,
        // but level 3 goes straight to EnableNormalGamePlay.
        if ((PlayerPrefs.GetInt("Selected_Level", 1) > 3) && (PlayerPrefs.GetInt("PowerUpInstructions", 0) == 0) && PlayerPrefs.GetInt("GameType", 0) == 0)
        {
            Tip1.SetActive(false);
            PanelUp_SP.SetActive(false);
            PanelUp_MP.SetActive(false);

            //preventing laser button turn off because of instructions
            if(PlayerPrefs.GetInt("TotalLasers",0)==0)
            {
                // A laser is granted only when the count is 0; any count above 0 is left as it is.
                PlayerPrefs.SetInt("TotalLasers", 1);
                PlayerPrefs.Save();
            }


            //Setting Canvases Sorting Orders
            C_ButtonsVertical.sortingOrder = 1;
            C_Shoot.sortingOrder = 1;
            C_ButtonsHorizontal.sortingOrder = 1;
            C_Swipe.sortingOrder = 1;

            // The layering here is the power-up canvas at 4, the popup canvas at 3, the overlay at
            // 2 and every control canvas at 1.
            C_Overlay.sortingOrder = 2;

            C_Powerups.sortingOrder = 4;
            PopupPowerUps.GetComponent<Canvas>().sortingOrder = 3;


            //Turning Off Graphics Raycasters for the rest canvas, turning on for PoweupCanvas
            C_Overlay.gameObject.SetActive(true);
            C_Powerups.GetComponent<GraphicRaycaster>().enabled = true;
            C_Swipe.GetComponent<GraphicRaycaster>().enabled = false;
            C_ButtonsVertical.GetComponent<GraphicRaycaster>().enabled = false;
            C_Shoot.GetComponent<GraphicRaycaster>().enabled = false;
            C_ButtonsHorizontal.GetComponent<GraphicRaycaster>().enabled = false;

            //Making Powerup Button Invisible
            PP_1.MakeItDisable();
            PP_2.MakeItDisable();
            PP_3.MakeItDisable();

            //Making the ad button and powerup button interactable false
            CG1.interactable = false;
            CG2.interactable = false;

            // The 0.6 alpha marks the two groups as disabled; EnableNormalGamePlay sets both back
            // to 1.
            CG1.alpha = 0.6f;
            CG2.alpha = 0.6f;
        }
        else
        {
            EnableNormalGamePlay();
        }

        
    }

    /// <summary>
    /// The completion flag is saved only for GameType 0; in other types the overlay is still hidden
    /// and gameplay restored, but nothing is stored.
    /// </summary>
    public void OnPowerUpInstructionShown()
    { 

        C_Overlay.gameObject.SetActive(false);
        BB.enabled = false;

        if (PlayerPrefs.GetInt("GameType", 0) == 0)
        {
            PlayerPrefs.SetInt("PowerUpInstructions", 1);
            PlayerPrefs.Save();
        }
        EnableNormalGamePlay();
    }

    /// <summary>
    /// This undoes both tutorials: it resets the shine, shows the ad and power-up buttons, puts the
    /// power-up items back to default, and restores every canvas order and raycaster. Button, shoot
    /// and power-up canvases go to 2 and the swipe canvas to 1. The raycasters on C_SwipeHorizontal
    /// and C_SwipeVertical are not touched here.
    /// </summary>
    public void EnableNormalGamePlay()
    {
        SS.enabled = false;
        // The shine script is stopped and its image is moved to PosLeft.
        SS.ImShine.position = SS.PosLeft.position;
        AdButton.SetActive(true);
        PowerupButton.SetActive(true);
        PP_1.SetBackToDefault();
        PP_2.SetBackToDefault();
        PP_3.SetBackToDefault();

        //Making the ad button and powerup button interactable true
        CG1.interactable = true;
        CG2.interactable = true;
        CG3.interactable = true;
        CG1.alpha = 1f;
        CG2.alpha = 1f;

        Tip1.SetActive(false);
        Tip3.SetActive(false);

        //Setting Canvases Sorting Orders
        C_ButtonsVertical.sortingOrder = 2;
        C_Shoot.sortingOrder = 2;
        C_ButtonsHorizontal.sortingOrder = 2;
        C_Swipe.sortingOrder = 1;
        C_Powerups.sortingOrder = 2;

        C_Powerups.GetComponent<GraphicRaycaster>().enabled = true;
        C_Swipe.GetComponent<GraphicRaycaster>().enabled = true;
        C_ButtonsVertical.GetComponent<GraphicRaycaster>().enabled = true;
        C_Shoot.GetComponent<GraphicRaycaster>().enabled = true;
        C_ButtonsHorizontal.GetComponent<GraphicRaycaster>().enabled = true;


        // GameType 0 shows the SP panel and hides the MP panel; any other value does the reverse.
        if (PlayerPrefs.GetInt("GameType", 0) == 0)
        {
            PanelUp_SP.SetActive(true);
            PanelUp_MP.SetActive(false);
        }
        else
        {
            PanelUp_MP.SetActive(true);
            PanelUp_SP.SetActive(false);
        }



        isInstructionShowing = false;
        PauseGR.enabled = true;
        // The timer is handed back to IC only if it has started once; otherwise it stays untouched
        // after a tip.
        if (UM.TimerStartedOnce)
        {
            IC.CheckForTimer();
        }
           
        MakeButtonsTransparent();

    }

}
