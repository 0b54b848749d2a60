using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;

public class UI_Manager : MonoBehaviour {

	public GameObject Panel_Pause;
    public GameObject Panel_In_Game_UI;
    public GameObject Panel_Level_Failed;
    public GameObject Panel_Level_Completed;
    public GameObject Panel_Gizmos;
    public Text T_Level_Failed;
    public Text T_Level_Completed;
    public int Full_Credits;
    public int Half_Credits;
    int Level_Credits;

    public Text T_Total_Credits;
    public Text T_Level_Credits;
    [HideInInspector]
    int Total_Credits;
    public Camera_Rotation CR;
    public Transform Cam_Parent;
    int Max_Shots;
    public Text T_Shots_Left;
    public Text T_Time_Left;
    public int Shots_Left;
    [HideInInspector]
    public Level_Details LD;
    [HideInInspector]
    public int Selected_Level;
    public Extra_Tracking ET;
    public GameObject Button_Next;
    public GameObject prompt_new_levels;
    public GameObject PoupRateUs;

    [HideInInspector]
    public int LevelsPlayedTotal;
    [HideInInspector]
    public int MaxLevels;
    [HideInInspector]
    public Loading_Manager LM;
    public Text TxtLvlFB;

    public Button_Clicked ButtonClicked;
    public GlobalShare GS;
	public enum Button_Clicked
	{
		Restart,
        Restart_LvlFinish,
        MainMenu,
		Store,
        NextLevel,
        PlayTimeTrial,
        MainMenuMultiplayer,
        FromFail_Multiplayer

	}


    public Screen_Type ScreenType;
    [HideInInspector]
    public int ShotsRequired;
    public enum Screen_Type
    {
        GamePlay,
        Pause,
        LevelComplete,
        LevelFail,
        Multiplayer
    }

    string Showminutes = "--";
    string ShowSeconds = "--";
    string ShowMiliSeconds = "--";

    int GameMode;
    public float T_Elapsed;
    public float T_Remaining;
    int CurrentMinutes;
    int CurrentSeconds;
    int CurrentMiliSeconds;

    int BestShots;
    float BestTime;

    public Text T_Current;
    public Text T_Best;

    public Input_Control IC;

    public bool StartTime;
    public bool TimerStartedOnce;

    public List<GameObject> PS;
    bool isBestScore;
    public Transform ParticlePos;

    public List<GameObject> ButtonsLeft;
    public List<GameObject> ButtonsRight;
    public int TotalFalls;

    public bool StoreTimeForTesting;
    public GameObject PopupFirstControls;

    public bool HasInternetConnection;

    public bool isAskedForTime;
    public GameObject ButtonContinue_Shots;
    public GameObject ButtonContinue_Time;
    public GameObject MoreGames;
    public GameObject ExtraTime;

    public Text T_LevelNumber;
    public GameObject ButtonRestart;
    public GameObject ButtonNext;
    public GameObject ButtonDoubleReward_TT;
    public GameObject ButtonDoubleReward_FS;
    public GameObject PowerUpsTray;
    public bool isGoldenBall;
    public Ring_Animation RA;
    public PowerUp_Controller PC;
    public Text T_Shots;
    public int GameType;
    public GameObject Panel_Result_MP;
    public Text T_Result_Reason;
    public Text T_Reward;
    public Text T_TotalCoins;
    public Image Im_WinnerAvatar;
    public Text T_WinnerName;
    public ChatManager CM;
    public GameObject HeaderWin;
    public GameObject HeaderLose;
    public Magnet_Hole_Trigger MHT;
    public int ShotsLeftDefault;
    public Blocking_Prevention BPr;
    public Start_Game SG;
    public GameObject EndTrigger;
    public CanvasGroup ButtonCoinPackages;
    public GameObject PowerupSP;
    public GameObject PowerupMP;
    public RematchButton RB;
    public GameObject PauseMenu_MP;
    public CanvasGroup CG_ProfileOpponent;
    public GameObject CrossSign;
    public CoinAnimation CA;
    public GameObject ChatWindow;
    public Text T_OD;
    public Image DisconnectBar;
    public Text FinishText;
    public GameObject PopupNotCoins;
    public Powerup_Jump_InUse PJI;
    public Powerup_Laser_InUse PLI;
    public Powerup_Stop_InUse PSI;
    public int CollectableCoins;
    public int CollectedCoins;
    public int CollectablePPs;
    public int CollectedPPs;
    public int TotalCollectables;
    public int CollectedCollectables;
    public Text UI_BonusLevel;
    public GameObject Pause_Bonus;
    public GameObject LevelFinish_Bonus;
    public Image ImPowerUpBonus;
    public Sprite S_Laser;
    public Sprite S_Jump;
    public Sprite S_Stop;
    public Text T_CollectedCoins;
    public Text T_CollectedPPs;
    public GameObject MainCam;
    public PlayBot_GamePlay PBGP;
    public GameObject ButtonHelpTut;
    public AchievementHolder AH;
    public Check_RewardedVideo DoubleRev1;
    public Check_RewardedVideo DoubleRev2;
    public Check_RewardedVideo DoubleRev3;
    public MoreGames_Manager MGM;
    public GameObject ButtonNoAds;
    SettingsManager SM;

    void Awake () 
	{
        T_Shots_Left.text = string.Empty;
        T_Time_Left.text = string.Empty;

        CG_ProfileOpponent.alpha = 1;

        CrossSign.SetActive(false);
        HeaderWin.SetActive(false);
        HeaderLose.SetActive(false);

        Panel_Result_MP.SetActive(false);
		
		Time.timeScale = 1;


        
		Panel_In_Game_UI.SetActive(false);

		Panel_Level_Failed.SetActive(false);
		Panel_Level_Completed.SetActive(false);
		Panel_Pause.SetActive(false);
        Panel_Gizmos.SetActive(false);
        PauseMenu_MP.SetActive(false);

        GameMode = PlayerPrefs.GetInt("GameMode", 0);


        LM = FindObjectOfType<Loading_Manager>();
        HideParticles();

        PopupFirstControls.SetActive(false);
        PopupNotCoins.SetActive(false);


        // This starts above zero so Update does not treat time as expired before
        // Load_Level_Details sets the real limit.
        T_Remaining = 1;

    }

	// Use this for initialization
	void Start ()
	{
        CM.PMM.UM = this;
        GameType = PlayerPrefs.GetInt("GameType", 0);

        ScreenType = Screen_Type.GamePlay;
        
		TxtLvlFB.gameObject.SetActive(false);
		Selected_Level = PlayerPrefs.GetInt("Selected_Level", 1);
		Total_Credits = PlayerPrefs.GetInt("Credits", 0);

        // Levels 1 to 3 show the tutorial help button instead of the power-up tray.
        if (Selected_Level > 3)
        {
            ButtonHelpTut.SetActive(false);
            PowerUpsTray.SetActive(true);
        }
        else
        {
            ButtonHelpTut.SetActive(true);
            PowerUpsTray.SetActive(false);
        }



        T_LevelNumber.text = "LEVEL " + Selected_Level.ToString();

        LevelsPlayedTotal = PlayerPrefs.GetInt("Levels_Played", 0);
        MaxLevels = MaximumLevelManager.MaxTotalLevels;
        PoupRateUs.SetActive(false);

		// This is deferred by 0.1 s. LD is assigned externally and is not set in Awake.
		Invoke("Load_Level_Details", 0.1f);
        // Before the first control choice is saved, the sliders and side buttons stay hidden.
        // SetFirst_ButtonControls or SetFirst_SwipeControls enables them.
        if (PlayerPrefs.GetInt("FirstControls", 0) == 1)
        {
            SetButtonSides();
        }
        else
        {
            GetComponent<Input_Control>().SliderLeft.gameObject.SetActive(false);
            GetComponent<Input_Control>().SliderRight.gameObject.SetActive(false);

            foreach (GameObject G in ButtonsLeft)
                G.SetActive(false);

            foreach (GameObject G in ButtonsRight)
                G.SetActive(false);
            
        }

        

        Invoke("CheckInternetConnection", 5);

        Total_Credits = PlayerPrefs.GetInt("Credits", 0);



        if(GameType == 0)
        {
            PowerupSP.SetActive(true);
            PowerupMP.SetActive(false);
        }
        else
        {
            PowerupSP.SetActive(false);
            PowerupMP.SetActive(true);
        }

		if (Main_Menu_UI.isBonusLevel) 
		{
			UI_BonusLevel.gameObject.SetActive(true);
		}
		else
		{
			UI_BonusLevel.gameObject.SetActive(false);
		}

        // The literal "205" in the translated text is replaced with the current level count.
        FinishText.text = DynamicTranslation.TranslateTextOnIndex(160).Replace("205", MaximumLevelManager.MaxTotalLevels.ToString());

        if (PhotonNetwork.connected == false)
        {
            ButtonMultiplayer.SetActive(false);
        }



        // Once double rewards are owned, the video buttons for doubling are greyed out and cannot
        // be used.
        if (PlayerPrefs.GetInt("DoubleRewards", 0) == 1)
        {
            DoubleRev1.enabled = false;
            DoubleRev2.enabled = false;
            DoubleRev3.enabled = false;;

            DoubleRev1.GetComponent<CanvasGroup>().alpha = 0.6f;
            DoubleRev3.GetComponent<CanvasGroup>().alpha = 0.6f;
            DoubleRev2.GetComponent<CanvasGroup>().alpha = 0.6f;

            DoubleRev1.GetComponent<CanvasGroup>().interactable = false;
            DoubleRev2.GetComponent<CanvasGroup>().interactable = false;
            DoubleRev3.GetComponent<CanvasGroup>().interactable = false;
        }




        
    }

    public void OnClick_NoAds()
    {
        FindObjectOfType<Unity_IAP>().BuyRemoveAds();
    }

    void Load_Level_Details()
	{
		
		// The reward grows by 10 for every 10 levels, starting from 50, and is capped at 75. For
		// example, level 7 gives 50, level 23 gives 70 and level 40 gives 75. Half_Credits uses
		// integer division, so 75 becomes 37.
		Full_Credits = 50 + ((Selected_Level / 10) * 10);
		if (Full_Credits > 75) 
		{
			Full_Credits = 75;
		}
		Half_Credits = Full_Credits / 2;

        if (PlayerPrefs.GetInt("GameType", 0) == 0)
        {

            if (GameMode == 0)
            {
                Max_Shots = LD.Max_Hits;
                Shots_Left = Max_Shots;
                ShotsLeftDefault = Shots_Left;

                

                ButtonContinue_Shots.SetActive(true);
                ButtonContinue_Time.SetActive(false);

                MoreGames.SetActive(false);
                ExtraTime.SetActive(false);

                T_Shots_Left.gameObject.SetActive(true);
                T_Time_Left.gameObject.SetActive(false);

                ButtonDoubleReward_TT.SetActive(false);
                ButtonDoubleReward_FS.SetActive(true);

            }
            else
            {
                // Levels above 5 get 40 s more than the level's own limit.
                T_Remaining = LD.Max_Time;
                if (Selected_Level > 5)
                {
                    T_Remaining += 40;
                }

                T_Shots_Left.gameObject.SetActive(false);
                T_Time_Left.gameObject.SetActive(true);

                ButtonContinue_Shots.SetActive(false);
                ButtonContinue_Time.SetActive(true);

                ButtonDoubleReward_TT.SetActive(true);
                ButtonDoubleReward_FS.SetActive(false);

                MoreGames.SetActive(false);
                ExtraTime.SetActive(true);
            }
        }
        else
        {
            Max_Shots = LD.Max_Hits;
            Shots_Left = Max_Shots;
            ShotsLeftDefault = Shots_Left;
        }
	}

    void CheckInternetConnection()
    {
        StartCoroutine(CheckForInternet());
    }

    /// <summary>
    /// HasInternetConnection starts false and is set once, 5 s after Start. Before that the rate
    /// prompt can only come from a saved "maybe".
    /// </summary>
    IEnumerator CheckForInternet()
    {
        WWW w = new WWW("http://www.google.com");
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            //Internet is there
            HasInternetConnection = true;
        }
        else
            HasInternetConnection = false;

    }

    public void On_ShotsPopup_Open()
    {
        AnalyticsManager.LogEvent_GA("Multiplayer", "Get_More_Shots", "Popup_Opened");
    }

    public void On_ShotsPopup_Close()
    { 
        AnalyticsManager.LogEvent_GA("Multiplayer", "Get_More_Shots", "Popup_Closed");  
    }

    /// <summary>
    /// This saves the first control choice and marks every instruction as seen.
    /// </summary>
    public void SetFirst_ButtonControls()
    {
        PlayerPrefs.SetInt("FirstControls", 1);
        PlayerPrefs.Save();

        SM = FindObjectOfType<SettingsManager>();
        SM.OnControlsChanged(0);
        SM.SetSide_Right();

        IC.SliderLeft.gameObject.SetActive(true);
        IC.SliderRight.gameObject.SetActive(true);

        SetButtonSides();

        IC.SetInput_Buttons();
        GetComponent<Instruction_Manager>().EnableNormalGamePlay();

        SetTempInstructions();
    }

    public void SetFirst_SwipeControls()
    {
        PlayerPrefs.SetInt("FirstControls", 1);
        PlayerPrefs.Save();

        SetButtonSides();
        IC.SliderLeft.gameObject.SetActive(true);
        IC.SliderRight.gameObject.SetActive(true);

        IC.SetInput_Swipe();
        GetComponent<Instruction_Manager>().EnableNormalGamePlay();

        SetTempInstructions();
    }

    void SetTempInstructions()
    {
        PlayerPrefs.SetInt("Instructions_ButtonsH", 1);
        PlayerPrefs.SetInt("Instructions_ButtonsV", 1);
        PlayerPrefs.SetInt("Instructions_SwipeH", 1);
        PlayerPrefs.SetInt("Instructions_SwipeV", 1);
        PlayerPrefs.SetInt("Instructions_Shoot", 1);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// All instruction flags are cleared so that CheckForInstructions shows them again.
    /// </summary>
    public void OpenInstructionsManually()
    {
        PlayerPrefs.SetInt("Instructions_ButtonsH", 0);
        PlayerPrefs.SetInt("Instructions_ButtonsV", 0);
        PlayerPrefs.SetInt("Instructions_SwipeH", 0);
        PlayerPrefs.SetInt("Instructions_SwipeV", 0);
        PlayerPrefs.SetInt("Instructions_Shoot", 0);

        PlayerPrefs.Save();
        GetComponent<Instruction_Manager>().CheckForInstructions();
    }

    /// <summary>
    /// Only one side's buttons are active at a time. ControlSide 0 means left.
    /// </summary>
    void SetButtonSides()
    {
        if(PlayerPrefs.GetInt("ControlSide", 0) == 0)
        {
            foreach (GameObject G in ButtonsLeft)
                G.SetActive(true);

            foreach (GameObject G in ButtonsRight)
                G.SetActive(false);
        }
        else
        {
            foreach (GameObject G in ButtonsLeft)
                G.SetActive(false);

            foreach (GameObject G in ButtonsRight)
                G.SetActive(true);
        }


        RA.SetSides();
    }

    void Enable_Gizmos()
    {
        Panel_Gizmos.SetActive(true);
    }


    // Update is called once per frame
    void Update ()
    {
        if (GameType == 1)
        {
            T_Shots.text = "Go!";
        }
		else
        {
            if (GameMode == 0)
            {
                T_Shots_Left.text = DynamicTranslation.TranslateTextOnIndex(199) + " : " + ConvertShotsIntoFormat(Shots_Left);

            }
            else if (PC.PopupEnabled == false)
            {


                // The countdown runs only in time trial, and only while the ball is not golden. It
                // also stops while a power-up popup is open or the level is complete.
                if (isGoldenBall == false)
                {
                    if (T_Remaining > 0)
                    {
                        if (IC.IsCompleted == false)
                        {
                            if (StartTime)
                            {
                                TimerStartedOnce = true;
                                T_Elapsed += Time.deltaTime;
                                T_Remaining -= Time.deltaTime;


                            }
                        }
                    }
                    else
                    {
                        StartTime = false;
                        IC.BallR.isKinematic = true;
                        if (IC.IsCompleted == false)
                        {
                            IC.IsCompleted = true;
                            IC.Ball.position = IC.Last_Position;
                            IC.BallR.isKinematic = true;
                            Open_Panel_Level_Failed(0);
                        }
                    }

                    T_Time_Left.text = DynamicTranslation.TranslateTextOnIndex(198) + " : " + ConvertTimeIntoTimeFormat(T_Remaining);
                }
                else
                {
                    // With the golden ball, elapsed time still counts toward the best time, but no
                    // limit is shown.
                    if (StartTime)
                    {
                        T_Elapsed += Time.deltaTime;
                    }
                    T_Time_Left.text = "-- : -- : --";
                }
            }
        }


        if (Main_Menu_UI.isBonusLevel)
        {
            UI_BonusLevel.text = DynamicTranslation.TranslateTextOnIndex(233) + " : " + CollectedCollectables.ToString() + " / " + TotalCollectables.ToString();
        }
	}

    string ConvertTimeIntoTimeFormat(float CurrenTime)
    {
        // The input is split into minutes, seconds and hundredths, each padded to two digits. For
        // example, 75.5 gives "01 : 15 : 50". Negative input is not clamped.
        CurrentMinutes = (int)CurrenTime / 60;

        CurrentSeconds = (int)(CurrenTime - (CurrentMinutes * 60));
        CurrentMiliSeconds = (int)((CurrenTime - (int)CurrenTime) * 100);

        if(CurrentMinutes < 10)
            Showminutes = "0" + CurrentMinutes.ToString();
        else
            Showminutes = CurrentMinutes .ToString();

        if (CurrentSeconds < 10)
            ShowSeconds = "0" + CurrentSeconds.ToString();
        else
            ShowSeconds = CurrentSeconds.ToString();

        if (CurrentMiliSeconds < 10)
            ShowMiliSeconds = "0" + CurrentMiliSeconds.ToString();
        else
            ShowMiliSeconds = CurrentMiliSeconds.ToString();

        
        return Showminutes + " : " + ShowSeconds + " : " + ShowMiliSeconds;
    }

    /// <summary>
    /// Values below 10 are padded to two digits, so 7 shows as "07".
    /// </summary>
    string ConvertShotsIntoFormat(int Shots)
    {
        if (Shots < 10)
            return "0" + Shots.ToString();
        else
            return Shots.ToString();
    }

    /// <summary>
    /// On a bonus level only the bonus pause is shown. In multiplayer, time keeps running because
    /// the match is shared.
    /// </summary>
    public void On_Click_Pause()
	{
        Panel_Gizmos.SetActive(false);


        if (Main_Menu_UI.isBonusLevel) 
		{
			Pause_Bonus.SetActive (true);
            PauseMenu_MP.SetActive(false);
            Time.timeScale = 0;
        }
		else 
		{

        if (PlayerPrefs.GetInt("GameType", 0) == 0)
		{
            ScreenType = Screen_Type.Pause;
            Time.timeScale = 0;
            Panel_Pause.SetActive(true);
            PauseMenu_MP.SetActive(false);

        }
        else
        {
            ScreenType = Screen_Type.Multiplayer;

            Panel_Pause.SetActive(false);
            PauseMenu_MP.SetActive(true);
        }
         }

        Panel_In_Game_UI.SetActive(false);
    }

    public void On_Click_Resume()
	{
        SetButtonSides();
        ScreenType = Screen_Type.GamePlay;
        Panel_Gizmos.SetActive(true);

        Time.timeScale = 1;
		Panel_Pause.SetActive(false);
        PauseMenu_MP.SetActive(false);
        Panel_In_Game_UI.SetActive(true);
    }

    public void OnSettings_Click()
    {
        FindObjectOfType<SettingsCanvas>().OpenSettings();
    }

    public void OnSettings_Click_LevelFinish()
    {
        FindObjectOfType<SettingsCanvas>().OpenSettings();
    }

    public void OnSettings_Click_LevelFail()
    {
        FindObjectOfType<SettingsCanvas>().OpenSettings();
    }

    public void On_Click_Restart()
	{
        ButtonClicked = Button_Clicked.Restart;
        if (ScreenType == Screen_Type.Pause)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_Pause_To_Restart",  "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }
        else if(ScreenType == Screen_Type.LevelFail)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_LevelFail_To_Restart", "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }

        else if(ScreenType == Screen_Type.LevelComplete)
        {
            AnalyticsManager.LogEvent_GA("Button_Clicks", "Level_Finish", "Restart");
        }
        CountAd_AndDecide();
	}

    public void On_Click_Restart_TimeTrial()
    { 
        ButtonClicked = Button_Clicked.Restart_LvlFinish;
        if (ScreenType == Screen_Type.Pause)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_Pause_To_Restart", "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }
        else if (ScreenType == Screen_Type.LevelFail)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_LevelFail_To_Restart", "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }


        CountAd_AndDecide();
    }

    public void On_Click_Restart_Play_TimeTrial()
    {
        ButtonClicked = Button_Clicked.PlayTimeTrial;

        CountAd_AndDecide();
    }

    public void On_Click_Main_Menu()
	{
        ButtonClicked = Button_Clicked.MainMenu;
        if (ScreenType == Screen_Type.Pause)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_Pause_To_MainMenu",  "Level_" + SimplifyNumber.Simplify(Selected_Level) );
        }
        else if (ScreenType == Screen_Type.LevelFail)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_LevelFail_To_MainMenu", "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }

        else if (ScreenType == Screen_Type.LevelComplete)
        {
            AnalyticsManager.LogEvent_GA("Button_Clicks", "Level_Finish", "Main_Menu");
        }

        CountAd_AndDecide();
	}

	public void On_Click_Store()
	{
        ButtonClicked = Button_Clicked.Store;
        if (ScreenType == Screen_Type.Pause)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_Pause_To_Store", "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }
        else if (ScreenType == Screen_Type.LevelFail)
        {
            AnalyticsManager.LogEvent_GA("Leaving_GamePlay", "From_LevelFail_To_Store", "Level_" + SimplifyNumber.Simplify(Selected_Level));
        }

        else if (ScreenType == Screen_Type.LevelComplete)
        {
            AnalyticsManager.LogEvent_GA("Button_Clicks", "Level_Finish", "Store");
        }

        CountAd_AndDecide();
	}

    public void On_Click_NextMatch_Multiplayer()
    {

        StoreManager.Level_Request = false;
        Main_Menu_UI.NextMatchRequested = true;

        ButtonClicked = Button_Clicked.MainMenuMultiplayer;
        CM.PMM.isOpponentReadyForRematch = false;
        CM.PMM.isPlayerReadyForRematch = false;


        if (Ball_Container.Ball)
        {
            Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;
        }

        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby;
        CM.PMM.LeaveRoomManually();

        Panel_Gizmos.SetActive(false);

        AnalyticsManager.LogEvent_GA("Multiplayer", "Next_Match", "Clicked");

        Time.timeScale = 1;
        // Setting the win counter one below its target means the next LevelComplete pass in
        // CountAd_AndDecide reaches the target and shows an ad.
        LM.CurrentTotalPlayWin = LM.TargetTotalPlayWin - 1;

        CountAd_AndDecide();
    }

    public void On_Click_MultiplayerMatch()
    {
        StoreManager.Level_Request = false;
        Main_Menu_UI.NextMatchRequested = true;

        ButtonClicked = Button_Clicked.FromFail_Multiplayer;
        CM.PMM.isOpponentReadyForRematch = false;
        CM.PMM.isPlayerReadyForRematch = false;
        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby;

        Panel_Gizmos.SetActive(false);

        AnalyticsManager.LogEvent_GA("Multiplayer", "Multiplayer_From_FailScreen", "Clicked");

        Time.timeScale = 1;
        LM.CurrentTotalPlayWin = LM.TargetTotalPlayWin - 1;


        CountAd_AndDecide();

    }

    public void On_Click_Main_Menu_Multiplayer()
    {
        StoreManager.Level_Request = false;
        ButtonClicked = Button_Clicked.MainMenuMultiplayer;

        if (Ball_Container.Ball)
        {
            Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;
        }

        CM.PMM.LeaveRoomManually();
        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby;
        Panel_Gizmos.SetActive(false);

        AnalyticsManager.LogEvent_GA("Multiplayer", "From_Pause", "Game_Quit");
        Time.timeScale = 1;

        LM.CurrentTotalPlayWin = LM.TargetTotalPlayWin - 1;

        CountAd_AndDecide();
    }

    /// <summary>
    /// Quitting from pause notifies the opponent and resets the win streak.
    /// </summary>
    public void On_Click_Main_Menu_MP_FromPause()
    {
        StoreManager.Level_Request = false;
        ButtonClicked = Button_Clicked.MainMenuMultiplayer;

        if (Ball_Container.Ball)
        {
            Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;
        }
        Panel_Gizmos.SetActive(false);

        CM.PMM.I_AmQuittingTheGame();
        Time.timeScale = 1;

        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby;

        LM.CurrentTotalPlayWin = LM.TargetTotalPlayWin - 1;

        CountAd_AndDecide();
        AH.AM.CounterMultiplayerWin = 0;

    }
	
	public void OnRematch_Click()
	{

        RB.DisableMe();
        // If the opponent has already asked, this click accepts the rematch. Otherwise this player
        // is marked as waiting and the request is sent.
        if (CM.PMM.isOpponentReadyForRematch)
        {
            CM.PMM.GetComponent<PhotonView>().RPC("OnRematchAcceptedByOpponent", PhotonTargets.Others);
            // The rematch is delayed by the sum of both pings, converted from milliseconds to
            // seconds. For example, 80 ms and 120 ms give a delay of 0.2 s, which lets the
            // opponent's RPC arrive before the restart.
            Invoke("OnRematch_Multiplayer", ((CM.PMM.MyPing + CM.PMM.OpponentPing) * 0.001f));
        }
        else
        {
            RB.T_Status.text = "Waiting";
            CM.PMM.isPlayerReadyForRematch = true;
            CM.PMM.OnRematch_Requesting();
            
        }
	}

	/// <summary>
	/// This resets the match in place rather than reloading the scene. Shots, triggers, blocking
	/// prevention, input, bonus coins and both collectibles are all restored.
	/// </summary>
	public void OnRematch_Multiplayer()
	{
		Panel_Gizmos.SetActive (false);
		Time.timeScale = 1;

        FindObjectOfType<Loading_Manager>().Loading_Screen.SetActive(true);

        Panel_Result_MP.SetActive (false);
		Panel_In_Game_UI.SetActive (true);
        Panel_Gizmos.SetActive(true);

        Shots_Left = ShotsLeftDefault;
        MHT.gameObject.SetActive(true);
        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.Playing;
        EndTrigger.SetActive(true);

        BPr.enabled = true;
        BPr.IsActive = true;
        IC.enabled = true;

        IC.IsCompleted = false;


        ButtonCoinPackages.alpha = 1;
        ButtonCoinPackages.interactable = true;

        SG.SetPlayerBallPosition(Ball_Container.Ball, false);

        BonusCollected = 0;

        CM.PMM.isOpponentReadyForRematch = false;
        CM.PMM.isPlayerReadyForRematch = false;
        RB.SS.enabled = false;
        RB.T_Status.text = string.Empty;

        if (CurrentCollectibles[0])
            CurrentCollectibles[0].SetActive(true);
        if (CurrentCollectibles[1])
            CurrentCollectibles[1].SetActive(true);

         RB.ReEnableMe();

        if (PhotonMultiplayerManager.isBotPlaying)
        {
            PBGP.OnBotRematchDone();
        }

        // The ball stays kinematic until Enable_Match_Now runs 1 s later, behind the loading
        // screen. This gives both sides time to place the ball.
        Invoke("Enable_Match_Now", 1);

    }

    void Enable_Match_Now()
    {


        Ball_Container.Ball.GetComponent<Ball_Fall_Control>().isStarted = true;
        Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = false;

        FindObjectOfType<Loading_Manager>().Loading_Screen.SetActive(false);

        if (CD)
        {
            CD.StartCountDown();
        }
    }

	public void On_Click_Next_Level()
	{
		
        ButtonClicked = Button_Clicked.NextLevel;
        AnalyticsManager.LogEvent_GA("Button_Clicks", "Level_Finish", "Next");

        CountAd_AndDecide();
	}


    public void OnClick_Share()
    { 
        CaptureScreenshot();
    }


    public void On_Click_More_Games(string Location)
    {


        AnalyticsManager.LogEvent_GA("Promotion_Clicks", "MoreGames", Location);

        if (MGM)
        {
            MGM.OnMG_Click();
        }

    }

    public void On_Click_Purchase_All_Levels()
    {

        FindObjectOfType<Unity_IAP>().BuyAllLevels();


    }
    

    /// <summary>
    /// Every leaving action goes through here. It either shows an ad or calls OnAdClosed directly.
    /// The action itself only runs in OnAdClosed, keyed on ButtonClicked, so ButtonClicked must be
    /// set before this is called.
    /// </summary>
    void CountAd_AndDecide()
    {

        // Until the first ad has been shown, no ad plays unless at least 5 levels are recorded as
        // played. Before that point the action runs at once through OnAdClosed. The flag is saved,
        // so the first-ad rule applies only once per install.
        if (PlayerPrefs.GetInt("FirstAdShown", 0) == 0)
        {
            
            if(PlayerPrefs.GetInt("Levels_Played", 1) >= 5)
            {
                Ad_Interstitial.instance.ShowInterstitial_Ad();

                PlayerPrefs.SetInt("FirstAdShown", 1);
                PlayerPrefs.Save();

                AnalyticsManager.LogEvent_GA("Ad_After_Level", "First_Ad", "Shown");
            }
            else
            {
                OnAdClosed();
            }

        }
        else
        {



            if (ScreenType == Screen_Type.Multiplayer)
            {
                if (LM.AdType == Loading_Manager.Ad_Type.Interstitial)
                {

                    Ad_Interstitial.instance.ShowInterstitial_Ad();
                    AnalyticsManager.LogEvent_GA("Ad_After_Level", "Multiplayer_Ad", "Interstitial");
                }
                else
                {
                    FindObjectOfType<Loading_Manager>().Show_Skippable_Video_Ad();
                    // After a skippable video the type is set back to interstitial, so two videos
                    // never play back to back from this class.
                    LM.AdType = Loading_Manager.Ad_Type.Interstitial;

                    AnalyticsManager.LogEvent_GA("Ad_After_Level", "Multiplayer_Ad", "Skipable_Video");
                }
            }
            else if (ScreenType == Screen_Type.LevelComplete)
            {
                LM.CurrentTotalPlayWin = LM.CurrentTotalPlayWin + 1;

                // A win only triggers an ad once this counter reaches the current target. The
                // counter then restarts from zero and the target swaps between the two configured
                // values. For example, with targets of 3 and 2, ads come after the 3rd win, then
                // after the next 2 wins, then 3 again.
                if (LM.CurrentTotalPlayWin == LM.TargetTotalPlayWin)
                {
                    LM.CurrentTotalPlayWin = 0;
                    LM.CurrentTotalPlayLose = 0;

                    if (LM.TargetTotalPlayWin == LM.TotalPlayWin1)
                    {
                        LM.TargetTotalPlayWin = LM.TotalPlayWin2;
                    }
                    else
                    {
                        LM.TargetTotalPlayWin = LM.TotalPlayWin1;
                    }

                    if (LM.AdType == Loading_Manager.Ad_Type.Interstitial)
                    {

                        Ad_Interstitial.instance.ShowInterstitial_Ad();
                        AnalyticsManager.LogEvent_GA("Ad_After_Level", "After_Win", "Interstitial");
                    }
                    else
                    {
                        FindObjectOfType<Loading_Manager>().Show_Skippable_Video_Ad();
                        LM.AdType = Loading_Manager.Ad_Type.Interstitial;

                        AnalyticsManager.LogEvent_GA("Ad_After_Level", "After_Win", "Skipable_Video");
                    }
                }
                else
                {
                    OnAdClosed();
                }
            }
            else
            {
                LM.CurrentTotalPlayLose = LM.CurrentTotalPlayLose + 1;

                // This mirrors the win cadence for every non-win screen, such as a fail or the
                // pause menu. Reaching either target clears both the win and the lose counters, so
                // the two cadences restart together.
                if (LM.CurrentTotalPlayLose == LM.TargetTotalPlayLose)
                {
                    LM.CurrentTotalPlayWin = 0;
                    LM.CurrentTotalPlayLose = 0;

                    if (LM.TargetTotalPlayLose == LM.TotalPlayLose1)
                    {
                        LM.TargetTotalPlayLose = LM.TotalPlayLose2;
                    }
                    else
                    {
                        LM.TargetTotalPlayLose = LM.TotalPlayLose1;
                    }



                    if (LM.AdType == Loading_Manager.Ad_Type.Interstitial)
                    {
                        Ad_Interstitial.instance.ShowInterstitial_Ad();

                        AnalyticsManager.LogEvent_GA("Ad_After_Level", "After_Lose", "Interstitial");
                    }
                    else
                    {
                        FindObjectOfType<Loading_Manager>().Show_Skippable_Video_Ad();
                        LM.AdType = Loading_Manager.Ad_Type.Interstitial;

                        AnalyticsManager.LogEvent_GA("Ad_After_Level", "After_Lose", "Skipable_Video");
                    }
                }
                else
                {
                    OnAdClosed();
                }
            }
        }
    }

	/// <summary>
	/// This runs the action stored in ButtonClicked once an ad is finished or skipped.
	/// Time.timeScale is reset to 1 before each scene load, because the pause screen sets it to 0.
	/// </summary>
	public void OnAdClosed()
	{
		if(ButtonClicked == Button_Clicked.MainMenu)
		{
			Panel_Gizmos.SetActive (false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level(1, 0.5f, false, true);

        }
		else if(ButtonClicked == Button_Clicked.NextLevel)
		{
			// On the last level, Next goes to scene 1 instead of moving past MaxLevels.
			if (Selected_Level != MaxLevels)
			{
				PlayerPrefs.SetInt ("Selected_Level", (Selected_Level + 1));
				PlayerPrefs.Save ();

                Panel_Gizmos.SetActive(false);
                Time.timeScale = 1;

                // The level scene is reloaded by its build index minus one, with the level number
                // already saved to PlayerPrefs. The loaded scene reads that number back in Start.
                FindObjectOfType<Loading_Manager>().Load_Level((SceneManager.GetActiveScene().buildIndex - 1), 0.5f, true, true);
			}
			else
			{

                Panel_Gizmos.SetActive(false);
                Time.timeScale = 1;

                FindObjectOfType<Loading_Manager>().Load_Level(1, 0.5f, false, true);
			}
		}
        else if(ButtonClicked == Button_Clicked.Restart)
        {
            Panel_Gizmos.SetActive(false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level((SceneManager.GetActiveScene().buildIndex - 1), 0.5f, true, true);

        }
        else if(ButtonClicked == Button_Clicked.Restart_LvlFinish)
        {
            Panel_Gizmos.SetActive(false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level((SceneManager.GetActiveScene().buildIndex - 1), 0.5f, true, true);
        }
        else if(ButtonClicked == Button_Clicked.PlayTimeTrial)
        {
            PlayerPrefs.SetInt("GameMode", 1);
            PlayerPrefs.Save();
            Panel_Gizmos.SetActive(false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level((SceneManager.GetActiveScene().buildIndex - 1), 0.5f, true, true);
        }
        else if(ButtonClicked == Button_Clicked.Store)
        {
            Panel_Gizmos.SetActive(false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level(2, 0.5f, false, true);
        }

        else if (ButtonClicked == Button_Clicked.MainMenuMultiplayer)
        {
            Panel_Gizmos.SetActive(false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level(1, 2.5f, false, true);
        }
        else if (ButtonClicked == Button_Clicked.FromFail_Multiplayer)
        {
            Panel_Gizmos.SetActive(false);
            Time.timeScale = 1;

            FindObjectOfType<Loading_Manager>().Load_Level(1, 0.2f, false, true);
            
        }
        

	}

    /// <summary>
    /// ReasonNumber picks the losing message for multiplayer: 0 or 1. isMyCall is true only when
    /// this client detected the loss, so only that client broadcasts it. A receiver passes false
    /// and the loss is not echoed back.
    /// </summary>
    public void Open_Panel_Level_Failed(int ReasonNumber, bool isMyCall = false)
	{
        ChatWindow.SetActive(false);
        // The ball is frozen and held input is released, so a button held during the change of
        // screen does not keep acting.
        Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;

        IC.RightReleased();
        IC.LeftReleased();
        IC.TouchAreaOut();



        Panel_Gizmos.SetActive (false);
		Panel_In_Game_UI.SetActive (false);

        if (GameType == 0)
        {
            ScreenType = Screen_Type.LevelFail;
            OnLevelFail_SinglePlayer();
        }
        else
        {
            ScreenType = Screen_Type.Multiplayer;

            string S = string.Empty;

            if (ReasonNumber == 0)
            {
                S = DynamicTranslation.TranslateTextOnIndex(127);
            }
            else if (ReasonNumber == 1)
            {
                S = DynamicTranslation.TranslateTextOnIndex(130);
            }

            if (isMyCall)
            {
                if (PlayerPrefs.GetInt("GameType", 0) == 1)
                {
                    CM.PMM.Global_I_Lost(ReasonNumber);
                }
            }

            OnLevelFail_Multiplayer(S);
           
        }
        PJI.T = 0;
        PSI.T = 0;
        PLI.T = 0;
    }

    void OnLevelFail_SinglePlayer()
    {
        Panel_Gizmos.SetActive(false);

        Panel_In_Game_UI.SetActive(false);

        // A bonus level has no fail state. Ending it shows the collected totals instead.
        if (Main_Menu_UI.isBonusLevel == false)
        {
            ET.OnFailing();
            Panel_Level_Failed.SetActive(true);
            T_Level_Failed.text = DynamicTranslation.TranslateTextOnIndex(156) + " : " + Selected_Level.ToString();

            if (GameMode == 0)
            {
                AnalyticsManager.LogEvent_GA("Level_Result_FixedShots", "Level_Fail", "Level_" + SimplifyNumber.Simplify(Selected_Level));
            }
            else
            {

                AnalyticsManager.LogEvent_GA("Level_Result_TimeTrial", "Level_Fail", "Level_" + SimplifyNumber.Simplify(Selected_Level));
            }

            AH.AM.CounterArcadeWin = 0;
            AH.AM.CounterArcadeFail ++;

            AH.AM.SubmitAchievement_ArcadeFail_Row(AH.AM.CounterArcadeFail);
        }
        else
        {
            OnFinishedBonusLevel();
        }
    }

    void OnFinishedBonusLevel()
    {

        LevelFinish_Bonus.SetActive(true);


        T_CollectedCoins.text = CollectedCoins.ToString() + " / " + CollectableCoins.ToString();
        T_CollectedPPs.text = CollectedPPs.ToString() + " / " + CollectablePPs.ToString();

    }

    void OnLevelFail_Multiplayer(string S)
    {
        PauseMenu_MP.SetActive(false);

        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.InResult;

        Panel_Result_MP.GetComponent<CanvasGroup>().alpha = 0;
        Panel_Result_MP.SetActive(true);
        T_WinnerName.text = CM.T_PlayerName.text;
        Im_WinnerAvatar.sprite = CM.I_AvatarPlayer.sprite;


        CA.CG.alpha = 0;

        T_Result_Reason.text = S;

        HeaderLose.SetActive(true);
        HeaderWin.SetActive(false);

        Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;


        T_TotalCoins.text = PlayerPrefs.GetInt("Credits", 0).ToString();
        T_Reward.text = "0";
        T_Multi_Collected.text = BonusCollected.ToString();
        // Bonus coins are banked even on a loss.
        PlayerPrefs.SetInt("Credits", (PlayerPrefs.GetInt("Credits", 0) + BonusCollected));
        PlayerPrefs.Save();

        AH.AM.CounterMultiplayerWin = 0;

        AH.AM.SubmitAchievement_MultiplayerAttempts_Incremental();

    }

    /// <summary>
    /// Win reasons are 0 to 3, and each has its own message and analytics label. Other values leave
    /// the reason text empty.
    /// </summary>
    public void Open_Panel_Level_Completed(int ReasonNumber, bool isMyCall = false)
    {
        if (RBGP)
        {
            RBGP.StopRecordingShot();
        }
        ChatWindow.SetActive(false);

        Panel_In_Game_UI.SetActive(false);
        Panel_Gizmos.SetActive(false);
      

        if (GameType == 0)
        {
            ScreenType = Screen_Type.LevelComplete;
            OnLevelComplete_SinglePlayer();
        }
        else
        {
            ScreenType = Screen_Type.Multiplayer;

            string S = string.Empty;

            if (ReasonNumber == 0)
            {
                S = DynamicTranslation.TranslateTextOnIndex(128);
                AnalyticsManager.LogEvent_GA("Multiplayer", "Game_Win", "Finished_First");
            }
            else if (ReasonNumber == 1)
            {
                S = DynamicTranslation.TranslateTextOnIndex(129);
                AnalyticsManager.LogEvent_GA("Multiplayer", "Game_Win", "Opponent_OutOf_Shots");
            }
            else if (ReasonNumber == 2)
            {
                S = DynamicTranslation.TranslateTextOnIndex(185);
                AnalyticsManager.LogEvent_GA("Multiplayer", "Game_Win", "Opponent_Quit_TheGame");
            }
            else if (ReasonNumber == 3)
            {
                S = DynamicTranslation.TranslateTextOnIndex(204);
                AnalyticsManager.LogEvent_GA("Multiplayer", "Game_Win", "Opponent_Disconnected");
            }
            
            if (isMyCall)
            {
                if (PlayerPrefs.GetInt("GameType", 0) == 1)
                {
                    CM.PMM.Global_I_Won(ReasonNumber);
                }
            }

            OnLevelComplete_Multiplayer(S);
        }

        IC.RightReleased();
        IC.LeftReleased();
        IC.TouchAreaOut();
        PJI.T = 0;
        PSI.T = 0;
        PLI.T = 0;

        if (PBGP)
        {
            PBGP.isPlayStarted = false;
            PBGP.isPlayerPlaying = false;
            PBGP.enabled = false;
        }


    }

    public void OnBotDoubleReward()
    {
        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.ReadyInLobby;
    }

    void OnLevelComplete_Multiplayer(string S)
    {
        PauseMenu_MP.SetActive(false);

        CM.PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.InResult;

        Panel_Result_MP.GetComponent<CanvasGroup>().alpha = 0;
        Panel_Result_MP.SetActive(true);

        T_WinnerName.text = CM.T_PlayerName.text;
        Im_WinnerAvatar.sprite = CM.I_AvatarPlayer.sprite;

        T_Result_Reason.text = S;

        HeaderWin.SetActive(true);
        HeaderLose.SetActive(false);

        CA.StartAnimationNow(false,0);
        Ball_Container.Ball.GetComponent<Rigidbody>().isKinematic = true;
        // A multiplayer win pays 200 with the DoubleRewards flag and 100 without it. Bonus coins
        // collected during the match are added on top. A loss pays only the bonus coins.
        if (PlayerPrefs.GetInt("DoubleRewards", 0) == 1)
        {
            T_Reward.text = "200";

            T_Multi_Collected.text = BonusCollected.ToString();
            PlayerPrefs.SetInt("Credits", (PlayerPrefs.GetInt("Credits", 0) + 200 + BonusCollected));
            PlayerPrefs.Save();
        }
        else
        {
            T_Reward.text = "100";

            T_Multi_Collected.text = BonusCollected.ToString();
            PlayerPrefs.SetInt("Credits", (PlayerPrefs.GetInt("Credits", 0) + 100 + BonusCollected));
            PlayerPrefs.Save();
        }


        T_TotalCoins.text = PlayerPrefs.GetInt("Credits", 0).ToString();

        AH.AM.CounterMultiplayerWin = AH.AM.CounterMultiplayerWin + 1;

        AH.AM.SubmitAchievement_MultiplayerWinInARows(AH.AM.CounterMultiplayerWin);
        AH.AM.SubmitAchievement_MultiplayerAttempts_Incremental();
        AH.AM.SubmitAchievement_MultiplayerWin_Incremental();


    }


    void OnLevelComplete_SinglePlayer()
    {
        // The panel appears after 0.3 s. Rewards and records below are computed immediately, so
        // isBestScore is already set when ShowLevelCompleteUI runs.
        Invoke("ShowLevelCompleteUI",0.3f);


        


        Panel_Gizmos.SetActive(false);

        Panel_In_Game_UI.SetActive(false);
        if (Main_Menu_UI.isBonusLevel == false)
        {
            CheckForRateUsPopup();

            ET.OnCompleting();

            // A first clear of a level pays Full_Credits, and a replay pays Half_Credits. The
            // reward is decided before Levels_Played is raised below, and that order matters:
            // reversing it would make every clear a replay.
            if (PlayerPrefs.GetInt("Levels_Played", 0) < Selected_Level)
            {
                Level_Credits = Full_Credits;
            }
            else
            {
                Level_Credits = Half_Credits;
            }

            bool isNewLevel = PlayerPrefs.GetInt("Levels_Played", 0) < Selected_Level;
            if (isNewLevel)
            {
                PlayerPrefs.SetInt("Levels_Played", Selected_Level);
                PlayerPrefs.Save();
            }
            

            // Total_Credits is the balance read in Start plus this level's reward.
            Total_Credits = Total_Credits + Level_Credits;

            if(PlayerPrefs.GetInt("DoubleRewards", 0) == 1)
            {
                T_Level_Credits.text = (Level_Credits*2).ToString() + " " + DynamicTranslation.TranslateTextOnIndex(115);
                PlayerPrefs.SetInt("Credits", Total_Credits + Level_Credits);
                PlayerPrefs.Save();
            }
            else
            {
                T_Level_Credits.text = Level_Credits.ToString() + " " + DynamicTranslation.TranslateTextOnIndex(115);
                PlayerPrefs.SetInt("Credits", Total_Credits);
                PlayerPrefs.Save();
            }
            

            T_Level_Completed.text = DynamicTranslation.TranslateTextOnIndex(116).Replace(" 5", string.Empty) + " : " + Selected_Level;

            // The new-levels prompt appears on clearing the last level, unless the player has
            // already said yes to it.
            if (Selected_Level == MaxLevels && PlayerPrefs.GetInt("RequestedForMoreLevels", 0) == 0)
            {
                prompt_new_levels.SetActive(true);
            }
            else
            {
                prompt_new_levels.SetActive(false);
            }


            if (GameMode == 0)
            {

                BestShots = PlayerPrefs.GetInt("Best_Shots_" + Selected_Level, 0);

                // A stored value of 0 means no record yet, so the first clear always becomes the
                // best. The same holds for the time trial below.
                if (BestShots == 0 || ShotsRequired < BestShots)
                {
                    isBestScore = true;
                    BestShots = ShotsRequired;
                    PlayerPrefs.SetInt("IsBest_FixedShots_" + Selected_Level, 1);
                    PlayerPrefs.SetInt("Best_Shots_" + Selected_Level, ShotsRequired);
                    PlayerPrefs.Save();
                }

                T_Current.text = DynamicTranslation.TranslateTextOnIndex(118) + " : " + ConvertShotsIntoFormat(ShotsRequired);
                T_Best.text = DynamicTranslation.TranslateTextOnIndex(119) + " : " + ConvertShotsIntoFormat(BestShots);

                AnalyticsManager.LogEvent_GA("TotalShots_Needed", "Level_" + SimplifyNumber.Simplify(Selected_Level), "TotalShots_" + SimplifyNumber.Simplify(ShotsRequired));
                AnalyticsManager.LogEvent_GA("Level_Result_FixedShots", "Level_Completed", "Level_" + SimplifyNumber.Simplify(Selected_Level));
            }
            else
            {

                BestTime = PlayerPrefs.GetFloat("Best_Time_" + Selected_Level, 0);

                if (BestTime == 0 || T_Elapsed < BestTime)
                {
                    isBestScore = true;
                    BestTime = T_Elapsed;
                    PlayerPrefs.SetInt("IsBest_TimeTrial_" + Selected_Level, 1);
                    PlayerPrefs.SetFloat("Best_Time_" + Selected_Level, T_Elapsed);
                    PlayerPrefs.Save();
                }

                T_Current.text = DynamicTranslation.TranslateTextOnIndex(120) + " : " + ConvertTimeIntoTimeFormat(T_Elapsed);
                T_Best.text = DynamicTranslation.TranslateTextOnIndex(121) + " : " + ConvertTimeIntoTimeFormat(BestTime);

                AnalyticsManager.LogEvent_GA("Level_Result_TimeTrial", "Level_Completed", "Level_" + SimplifyNumber.Simplify(Selected_Level));
            }

            AH.AM.CounterArcadeFail = 0;
            AH.AM.SubmitAchievement_ArcadeWin_Progress();

            // Levels_Played was already raised above, so the streak counts on the level being new
            // before that.
            if(isNewLevel)
            {
                AH.AM.CounterArcadeWin = AH.AM.CounterArcadeWin + 1;
                AH.AM.SubmitAchievement_ArcadeInARow(AH.AM.CounterArcadeWin);
            }

        }
        else
        {
            OnFinishedBonusLevel();
        }


    }

    void ShowParticles()
    {
        foreach (GameObject G in PS)
            G.SetActive(true);
    }

    void HideParticles()
    {
        foreach (GameObject G in PS)
            G.SetActive(false);
    }

    void ShowLevelCompleteUI()
    {
        TxtLvlFB.gameObject.SetActive(false);
        Panel_Level_Completed.SetActive(true);
        if(isBestScore)
        {
            GameObject G = Instantiate(Resources.Load("BestRecord") as GameObject);
            G.transform.position = ParticlePos.position;
        }
    }

    void CaptureScreenshot()
    {
        GS.PrepareScreenshot(); 
    }

    void CheckForRateUsPopup()
    { 
        // The prompt shows only at levels 8, 18, 27, 36, 45, 66 and 75. Each level shows it once,
        // tracked by its own saved flag.
        if (HasInternetConnection && PlayerPrefs.GetString("Rating_Response", "none") == "none" || PlayerPrefs.GetString("Rating_Response", "none") == "maybe")
        {
            if (Selected_Level == 8)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_8", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_8", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
            else if (Selected_Level == 18)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_18", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_18", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
            else if (Selected_Level == 27)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_27", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_27", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
            else if (Selected_Level == 36)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_36", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_36", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
            else if (Selected_Level == 45)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_45", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_45", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
            else if (Selected_Level == 66)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_66", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_66", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
            else if (Selected_Level == 75)
            {
                if (PlayerPrefs.GetInt("RaeteUs_Shown_75", 0) == 0)
                {
                    PlayerPrefs.SetInt("RaeteUs_Shown_75", 1);
                    PlayerPrefs.Save();
                    PoupRateUs.SetActive(true);
                }
            }
        }
    }

  public void Track_levels_yes()
    {
        PlayerPrefs.SetInt("RequestedForMoreLevels", 1);
        PlayerPrefs.Save();
        AnalyticsManager.LogEvent_GA("Button_Clicks", "AllLevels_Played_Popup", "Yes");
    }

    public void Track_levels_no()
    {
        AnalyticsManager.LogEvent_GA("Button_Clicks", "AllLevels_Played_Popup", "No");
    }



    
    

    /// <summary>
    /// "done" and "deny" stop the prompt. "maybe" keeps it eligible for the remaining levels.
    /// </summary>
    public void OnRateUS_Yes()
    {
        PoupRateUs.SetActive(false);
        PlayerPrefs.SetString("Rating_Response", "done");
        PlayerPrefs.Save();
        AnalyticsManager.LogEvent_GA("Promotion_Clicks", "Rate_Us", "Yes_I_Will");

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.minigolf");
    }

    public void OnRateUS_NeverAsk()
    {
        PoupRateUs.SetActive(false);
        AnalyticsManager.LogEvent_GA("Promotion_Clicks", "Rate_Us", "Never_Ask");
        PlayerPrefs.SetString("Rating_Response", "deny");
        PlayerPrefs.Save();
    }

    public void OnRateUS_NotNow()
    {
        PoupRateUs.SetActive(false);
        AnalyticsManager.LogEvent_GA("Promotion_Clicks", "Rate_Us", "Not_Now");
        PlayerPrefs.SetString("Rating_Response", "maybe");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Continuing in fixed shots grants 3 more shots. ContinueAfterFail is passed to input control.
    /// </summary>
    public void Continue_From_Level_Fail()
    {
        IC.BallR.isKinematic = false;
        Panel_Gizmos.SetActive(true);
        Panel_Level_Failed.SetActive(false);
        IC.IsCompleted = false;
        Panel_In_Game_UI.SetActive(true);

        Shots_Left += 3;


        Color C = IC.ArrowGismoz.color;
        C.a = 1;
        IC.ArrowGismoz.color = C;
        IC.ContinueAfterFail = true;

    }

    /// <summary>
    /// Continuing in time trial adds 45 s and restarts the clock.
    /// </summary>
    public void Continue_From_Level_Fail_Time()
    {
        IC.BallR.isKinematic = false;
        Panel_Gizmos.SetActive(true);
        Panel_Level_Failed.SetActive(false);
        Panel_In_Game_UI.SetActive(true);
        IC.IsCompleted = false;
        Color C = IC.ArrowGismoz.color;
        C.a = 1;
        IC.ArrowGismoz.color = C;

        StartTime = true;
        T_Remaining += 45;

    }

    /// <summary>
    /// The level payout is added a second time to the balance. The label shows twice Level_Credits.
    /// </summary>
    public void DoubleTheReward_TT()
    {
        Total_Credits = Total_Credits + Level_Credits;
        T_Level_Credits.text = (Level_Credits*2).ToString() + " " + DynamicTranslation.TranslateTextOnIndex(115);

        if(CA_TT)
        CA_TT.StartAnimationNow(true,Level_Credits);


        PlayerPrefs.SetInt("Credits", Total_Credits);
        PlayerPrefs.Save();
    }

    public void DoubleTheReward_FS()
    {
        Total_Credits = Total_Credits + Level_Credits;
        T_Level_Credits.text = (Level_Credits * 2).ToString() + " " + DynamicTranslation.TranslateTextOnIndex(115);
        if(CA_FS)
        CA_FS.StartAnimationNow(true,Level_Credits);

        PlayerPrefs.SetInt("Credits", Total_Credits);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The multiplayer double adds a further 100 to the saved credits on top of the base win
    /// reward.
    /// </summary>
    public void DoubleTheReward_Multi()
    {
        print("Called");
        T_Reward.text = "200";

        if(CA_Multi)
        CA_Multi.StartAnimationNow(true, 100);
        PlayerPrefs.SetInt("Credits", (PlayerPrefs.GetInt("Credits", 0) + 100));
        PlayerPrefs.Save();
        


    }

    public CoinAnimation CA_TT;
    public CoinAnimation CA_FS;
    public CoinAnimation CA_Multi;
    public TextAnimation TA_Text;
    public TextAnimation TA_Coins;

    public GameObject[] CurrentCollectibles;

    public int BonusCollected;
    public Text T_Multi_Collected;

    public GameObject ButtonMultiplayer;

    public CountDown CD;

    public RecordBot_GamePlay RBGP;
}
