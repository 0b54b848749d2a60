/*
 * Runs the store screen, which has four tabs (balls, tracks, powerups, flags) and keeps ownership,
 * selection, credits and powerup counts in PlayerPrefs. Start must run before the browse buttons,
 * because it sets TotalBalls and TotalTracks from the skin container and loads the saved
 * selections into the Current and Selected indices. Each tab pairs a browsing index with a
 * selected index, and the Show methods compare them with the ownership key to choose which buttons
 * are visible. Skin purchases deduct Credits, write the ownership key, report analytics and
 * achievements through the main camera's AchievementHolder, then equip the item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Store_Script : MonoBehaviour 
{
	/// <summary>
	/// Source of the ball and track textures; their array lengths set TotalBalls and TotalTracks in
	/// Start.
	/// </summary>
	public Skins_Container SKC;
	
	[Header("Store UI")]
	
	public Image ImHeader_Balls;
	public Image ImHeader_Tracks;
	public Image ImHeader_Powerups;
	public Image ImHeader_Flags;
	public Sprite S_Selected;
	public Sprite S_NotSelected;
	public Text TextHeader_Balls;
	public Text TextHeader_Tracks;
	public Text TextHeader_Powerups;
	public Text TextHeader_Flags;
	public Color ColText_Selected;
	public Color ColText_NotSelected;
	public GameObject SectionBall,SectionTrack,SectionPowerups,SectionFlag;
	
	[Header("Section Ball")]
	
	public Renderer Ball_Renderer;
	public GameObject Button_BallSelected;
	public GameObject Button_BallPurchase;
	public GameObject Button_BallSelect;
	public Text TextStatus_Ball;
	public GameObject LockBall;
	/// <summary>
	/// 0-based index into SKC.TexturesBall of the ball being previewed; its ownership key uses
	/// CurrentBall+1.
	/// </summary>
	public int CurrentBall;
	/// <summary>
	/// 1-based number of the equipped ball, as stored under Selected_Ball; ball index i is equipped
	/// when i+1 equals this.
	/// </summary>
	public int SelectedBall;
	public int PriceBall;
	public int TotalBalls;
	
	[Header("Section Track")]
	
	public Renderer R1,R2,R3,R4;
	public GameObject Button_TrackSelected;
	public GameObject Button_TrackPurchase;
	public GameObject Button_TrackSelect;
	public Text TextStatus_Track;
	public GameObject LockTrack;
	/// <summary>
	/// 0-based index of the previewed track; unlike balls, the track keys and Selected_Track use
	/// this index directly.
	/// </summary>
	public int CurrentTrack;
	public int SelectedTrack;
	public int PriceTrack;
	public int TotalTracks;

	[Header("Section Powerup")]
	
	//Laser
	public GameObject ImCounterLaser;
	public GameObject ImPlusLaser;
	public Text TextCounterLaser;
	public int PriceLaser;
	public Text TPriceLaser;
	
	//Stops
	public GameObject ImCounterStops;
	public GameObject ImPlusStops;
	public Text TextCounterStops;
	public int PriceStops;
	public Text TPriceStops;
	
	//Jump
	public GameObject ImCounterJump;
	public GameObject ImPlusJump;
	public Text TextCounterJump;
	public int PriceJump;
	public Text TPriceJump;


	[Header("Section Flags")]

    public GameObject ButtonSelectFlag;
	public FlagsContainer FC;
	public Renderer R_Flag;
	/// <summary>
	/// 0-based index of the equipped flag; flags have no purchase state, only selection.
	/// </summary>
	public int SelectedFlag;
	public int CurrentFlag;
    public GameObject TextSelected;
   
	[Header("Other Elements")]

	public static bool Level_Request;
	public GameObject Popup_Coins;
	/// <summary>
	/// Field-level loop counter used by Unlock_All_Balls; Start's loops declare locals of the same
	/// name.
	/// </summary>
	int i;
	public ShowCoins SC;
	public GameObject PowerUpPopup;
	/// <summary>
	/// Seeded in Start from the ball ownership keys already set, then increased by one per
	/// purchase; compared with TotalBalls for the all-balls achievement.
	/// </summary>
	public int TotalBallsPurchased;
	public int TotalTrackPurchased;
	
	void Start () 
	{
		// These lengths bound every Next/Previous wrap and the ownership loops, so they must be
		// set before any Show call.
		TotalBalls = SKC.TexturesBall.Length;
		TotalTracks = SKC.TexturesTrack.Length;
		
		// Opens on the powerups tab, which also refreshes the three powerup counters.
		SelectSection_Powerup();
		
		// A stored unlock-all flag re-marks every ball and track as owned each time the store
		// opens.
		if(PlayerPrefs.GetInt("Purchase_All_Balls",0) == 1)
		{
			Unlock_All_Balls();
		}
		
		SelectedBall = PlayerPrefs.GetInt("Selected_Ball",1);
		// Converts the 1-based saved number to a 0-based index: the default 1 gives CurrentBall 0,
		// the first texture.
		CurrentBall = SelectedBall-1;
		
		// Ball 1 is always marked owned, so the default selection never shows as locked.
		PlayerPrefs.SetInt("Ball_1_Status",1);
		PlayerPrefs.Save();
		
		ShowBall();
		
		SelectedTrack = PlayerPrefs.GetInt("Selected_Track",0);
		CurrentTrack = SelectedTrack;
		
		// Track 0, the default selection, is likewise always marked owned.
		PlayerPrefs.SetInt("IsPurchaseTrack_0",1);
		PlayerPrefs.Save();
		
		ShowTrack();

        SelectedFlag = PlayerPrefs.GetInt("Selected_Flag", 0);
        CurrentFlag = SelectedFlag;
        PowerUpPopup.SetActive(false);
        // Sending an achievement for opening the store
        Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_FirstOpen_Store();
        // Send an event for purchase of all balls/tracks for those users which already own them
        // Required as achievements were introduced lately
        for (int i = 1; i <= TotalBalls; i++)
		{
            // Ball keys are 1-based, so i runs from 1 to TotalBalls. Because ball 1 was forced
            // owned above, the count passes 1 only once another ball is owned, and from then on
            // each remaining iteration submits the first-purchase achievement again.
            if (PlayerPrefs.GetInt("Ball_" + i.ToString() + "_Status", 0) == 1)
            {
               TotalBallsPurchased++;
            }
            if(TotalBallsPurchased > 1)
                Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_BallSkinPurchase_First();
        }
        // Track keys are 0-based; track 0 is forced owned, so a count above 1 likewise means a
        // second track is owned.
        for (int i = 0; i < TotalTracks; i++)
        {
            if(PlayerPrefs.GetInt("IsPurchaseTrack_"+i.ToString(),0) == 1)
                TotalTrackPurchased++;       
            if (TotalTrackPurchased > 1)
                Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_TrackSkinPurchase_First();
        }
        // Runs after both counts are complete, so owning every skin from an earlier session also
        // reports the all-skins achievements.
        CheckAchievements_Ball();
        CheckAchievements_Track();

    }

    void CheckAchievements_Ball()
    {
        // Uses >= so the check still passes once the running count, which Start seeds and each
        // purchase increments, reaches or passes the number of skins.
        if (TotalBallsPurchased >= TotalBalls)
        {
            Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_BallSkinPurchase_All();
        }
    }

    void CheckAchievements_Track()
    {
        if (TotalTrackPurchased >= TotalTracks)
        {
            Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_TrackSkinPurchase_All();
        }
    }

    public void CompleteShowingPowerups()
    {
        PlayerPrefs.SetInt("PowerUpInstructions", 1);
        PlayerPrefs.Save();
    }

    #region UI FUNCTION
    
    /// <summary>
    /// Each tab method activates its own section, deactivates the other three and swaps the header
    /// text colour and sprite, so exactly one tab looks selected.
    /// </summary>
    public void SelectSection_Ball()
    {
        SectionBall.SetActive(true);
        SectionTrack.SetActive(false);
        SectionPowerups.SetActive(false);
        SectionFlag.SetActive(false);
        TextHeader_Balls.color = ColText_Selected;
        TextHeader_Tracks.color = ColText_NotSelected;
        TextHeader_Powerups.color = ColText_NotSelected;
        TextHeader_Flags.color = ColText_NotSelected;
        ImHeader_Balls.sprite = S_Selected;
        ImHeader_Tracks.sprite = S_NotSelected;
        ImHeader_Powerups.sprite = S_NotSelected;
        ImHeader_Flags.sprite = S_NotSelected;
    }
    
    public void SelectSection_Track()
    {
        SectionBall.SetActive(false);
        SectionTrack.SetActive(true);
        SectionPowerups.SetActive(false);
        SectionFlag.SetActive(false);
        TextHeader_Balls.color = ColText_NotSelected;
        TextHeader_Tracks.color = ColText_Selected;
        TextHeader_Powerups.color = ColText_NotSelected;
        TextHeader_Flags.color = ColText_NotSelected;
        ImHeader_Balls.sprite = S_NotSelected;
        ImHeader_Tracks.sprite = S_Selected;
        ImHeader_Powerups.sprite = S_NotSelected;
        ImHeader_Flags.sprite = S_NotSelected;
    }
    
    /// <summary>
    /// Besides the shared tab switching, rereads the three powerup counts so the badges match
    /// PlayerPrefs.
    /// </summary>
    public void SelectSection_Powerup()
    {
        SectionBall.SetActive(false);
        SectionTrack.SetActive(false);
        SectionPowerups.SetActive(true);
        SectionFlag.SetActive(false);
        TextHeader_Balls.color = ColText_NotSelected;
        TextHeader_Tracks.color = ColText_NotSelected;
        TextHeader_Powerups.color = ColText_Selected;
        TextHeader_Flags.color = ColText_NotSelected;
        ImHeader_Balls.sprite = S_NotSelected;
        ImHeader_Tracks.sprite = S_NotSelected;
        ImHeader_Powerups.sprite = S_Selected;
        ImHeader_Flags.sprite = S_NotSelected;
        Check_Laser();
        Check_Stops();
        Check_Jump();
    }

    public void SelectSection_Flags()
    {
        SectionBall.SetActive(false);
        SectionTrack.SetActive(false);
        SectionPowerups.SetActive(false);
        SectionFlag.SetActive(true);
        TextHeader_Balls.color = ColText_NotSelected;
        TextHeader_Tracks.color = ColText_NotSelected;
        TextHeader_Powerups.color = ColText_NotSelected;
        TextHeader_Flags.color = ColText_Selected;
        ImHeader_Balls.sprite = S_NotSelected;
        ImHeader_Tracks.sprite = S_NotSelected;
        ImHeader_Powerups.sprite = S_NotSelected;
        ImHeader_Flags.sprite = S_Selected;
        
        AnalyticsManager.LogEvent_GA("Flags", "Tab_Selected", "Clicked");
        
        // The flag preview is not drawn in Start, so it is first drawn when this tab opens.
        ShowFlag();
    }
    
    
    // Ball
    
    public void OnClick_Next_Ball()
    {
        // Wraps forward: with 5 balls, index 4 goes to 0.
        CurrentBall++;
        if(CurrentBall >= TotalBalls)
            CurrentBall = 0;
        ShowBall();
    }		   
    
    public void OnClick_Previous_Ball()
    {
        // Wraps backward: index 0 goes to TotalBalls-1.
        CurrentBall--;
        if(CurrentBall < 0)
            CurrentBall = TotalBalls-1;
        ShowBall();
    }
    
    /// <summary>
    /// Picks one of three button states; the equipped check comes first, so the selected ball shows
    /// as selected without its ownership key being read.
    /// </summary>
    void ShowBall()
    {
        Ball_Renderer.material.mainTexture = SKC.TexturesBall[CurrentBall];
        
        if(CurrentBall+1 == SelectedBall)
        {
            BallisSelected();
        }
        else
        {
            // For example, CurrentBall 2 reads key Ball_3_Status; a missing key defaults to 0,
            // meaning not owned.
            if(PlayerPrefs.GetInt("Ball_"+(CurrentBall+1).ToString()+"_Status",0) == 1)
            {
                BallisPurchased();
            }
            else
            {
                BallisNotPurchased();				
            }
        }
    }
    
    /// <summary>
    /// Each of the three state methods turns on one ball button and turns off the other two; only
    /// the not-purchased state shows the price text and the lock.
    /// </summary>
    void BallisSelected()
    {
        Button_BallSelected.SetActive(true);
        Button_BallSelect.SetActive(false);
        Button_BallPurchase.SetActive(false);
        TextStatus_Ball.text = string.Empty;
        TextStatus_Ball.gameObject.SetActive(false);
        LockBall.SetActive(false);
    }
    
    void BallisPurchased()
    {	
        Button_BallSelected.SetActive(false);
        Button_BallSelect.SetActive(true);
        Button_BallPurchase.SetActive(false);
        TextStatus_Ball.text = string.Empty;
        TextStatus_Ball.gameObject.SetActive(false);
        LockBall.SetActive(false);
    }
    
    void BallisNotPurchased()
    {
        Button_BallSelected.SetActive(false);
        Button_BallSelect.SetActive(false);
        Button_BallPurchase.SetActive(true);
        TextStatus_Ball.text = PriceBall.ToString();
        TextStatus_Ball.gameObject.SetActive(true);	
        LockBall.SetActive(true);
    }
    
    public void OnClick_Purchase_Ball()
    {
        // Reads the balance from PlayerPrefs at each purchase; equal credits are enough, so 100
        // credits buy a 100-priced ball and leave 0.
        int _Credits = PlayerPrefs.GetInt("Credits",0);
        if(_Credits >= PriceBall)
        {
            _Credits = _Credits - PriceBall;
            PlayerPrefs.SetInt("Credits",_Credits);
            // Ownership is written with the same 1-based key ShowBall reads, and Save runs before
            // the analytics and achievement calls, so the purchase is already stored if those
            // calls throw.
            PlayerPrefs.SetInt("Ball_"+(CurrentBall+1).ToString()+"_Status",1);
            PlayerPrefs.Save();
            
            // Looks up the name by the 0-based index, so BallNames needs at least TotalBalls
            // entries.
            AnalyticsManager.LogEvent_GA("Skins_In_Store", "Golf_Balls", SKC.BallNames[CurrentBall]);
            
            // Send an achievement event
            Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_BallSkinPurchase_First();
            TotalBallsPurchased++;
            CheckAchievements_Ball();
            // Buying also equips the ball, which saves the selection, requests an autosave and
            // redraws the preview.
            OnClick_Select_Ball();
        }
        else
        {
            AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfBall_Purchase");
            
            // Not enough credits: nothing is deducted and the coins popup is shown instead.
            Popup_Coins.gameObject.SetActive(true);
        }
    }
    
    public void OnClick_Select_Ball()
    {
        // Back to the 1-based stored form: CurrentBall 2 is stored as 3.
        SelectedBall = CurrentBall+1;
        PlayerPrefs.SetInt("Selected_Ball",SelectedBall);
        PlayerPrefs.Save();

        Camera.main.GetComponent<SaveGame_Manager>().RequestAutoSave();
        
        ShowBall();
    }


    //Flag
    public void ShowFlag()
    {
        // Indexes FC.Flags directly, while FC.TotalFlags, not the array length, bounds the wraps
        // in OnNext_Flag and OnPrevious_Flag, so the two must agree.
        R_Flag.material.mainTexture = FC.Flags[CurrentFlag];

        // Flags have only two states, selected or selectable, because there is no purchase step.
        if (CurrentFlag == SelectedFlag)
        {
            ButtonSelectFlag.SetActive(false);
            TextSelected.SetActive(true);
        }
        else
        {
            ButtonSelectFlag.SetActive(true);
            TextSelected.SetActive(false);
        }
    }

    public void OnNext_Flag()
    {
        CurrentFlag += 1;
        if (CurrentFlag >= FC.TotalFlags)
            CurrentFlag = 0;
        ShowFlag();
    }

    public void OnPrevious_Flag()
    {
        CurrentFlag -= 1;
        if (CurrentFlag < 0)
            CurrentFlag = FC.TotalFlags - 1;
        ShowFlag();
    }

    public void OnSelect_Flag()
    {
        // Stored 0-based; the analytics label adds 1, so flag index 0 is logged as Flag_1.
        SelectedFlag = CurrentFlag;
        PlayerPrefs.SetInt("Selected_Flag", CurrentFlag);
        PlayerPrefs.Save();

        AnalyticsManager.LogEvent_GA("Flags", "Selected", "Flag_" + (CurrentFlag + 1).ToString());

        ShowFlag();
    }
    
    // Track
    
    public void OnClick_Next_Track()
    {
        CurrentTrack++;
        if(CurrentTrack >= TotalTracks)
            CurrentTrack = 0;
        ShowTrack();
    }		   
    
    public void OnClick_Previous_Track()
    {
        CurrentTrack--;
        if(CurrentTrack < 0)
            CurrentTrack = TotalTracks-1;
        ShowTrack();
    }
    
    void ShowTrack()
    {
        // All four renderers show the same track texture.
        R1.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
        R2.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
        R3.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
        R4.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
        
        // Tracks are compared index to index, without the +1 offset used for balls.
        if(CurrentTrack == SelectedTrack)
        {
            TrackisSelected();
        }
        else
        {
            // For example, CurrentTrack 2 reads IsPurchaseTrack_2.
            if(PlayerPrefs.GetInt("IsPurchaseTrack_"+CurrentTrack.ToString(),0) == 1)
            {
                TrackisPurchased();
            }
            else
            {
                TrackisNotPurchased();				
            }
        }
    }
    
    /// <summary>
    /// Same three-state layout as the ball section, applied to the track buttons.
    /// </summary>
    void TrackisSelected()
    {
        Button_TrackSelected.SetActive(true);
        Button_TrackSelect.SetActive(false);
        Button_TrackPurchase.SetActive(false);
        TextStatus_Track.text = string.Empty;
        TextStatus_Track.gameObject.SetActive(false);
        LockTrack.SetActive(false);
    }
    
    void TrackisPurchased()
    {	
        Button_TrackSelected.SetActive(false);
        Button_TrackSelect.SetActive(true);
        Button_TrackPurchase.SetActive(false);
        TextStatus_Track.text = string.Empty;
        TextStatus_Track.gameObject.SetActive(false);
        LockTrack.SetActive(false);
    }
    
    void TrackisNotPurchased()
    {
        Button_TrackSelected.SetActive(false);
        Button_TrackSelect.SetActive(false);
        Button_TrackPurchase.SetActive(true);
        TextStatus_Track.text = PriceTrack.ToString();
        TextStatus_Track.gameObject.SetActive(true);	
        LockTrack.SetActive(true);
    }
    
    public void OnClick_Purchase_Track()
    {
        int _Credits = PlayerPrefs.GetInt("Credits",0);
        // Same flow as the ball purchase: deduct, mark the 0-based track key, log, count toward
        // the achievements, then equip.
        if(_Credits >= PriceTrack)
        {
            _Credits = _Credits - PriceTrack;
            PlayerPrefs.SetInt("Credits",_Credits);
            PlayerPrefs.SetInt("IsPurchaseTrack_"+CurrentTrack.ToString(),1);
            PlayerPrefs.Save();
            
            // The analytics label is 1-based: track 0 is logged as Skin_1.
            AnalyticsManager.LogEvent_GA("Skins_In_Store", "Golf_Course", "Skin_" + (CurrentTrack + 1).ToString());
            
            // Send an achievement event
            Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_TrackSkinPurchase_First();
            TotalTrackPurchased++;
            CheckAchievements_Track();
            OnClick_Select_Track();
        }
        else
        {
            AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfCourse_Purchase");
            
            Popup_Coins.gameObject.SetActive(true);
        }
    }
    
    public void OnClick_Select_Track()
    {
        // Stored 0-based, the same form Start reads back.
        SelectedTrack = CurrentTrack;
        PlayerPrefs.SetInt("Selected_Track",SelectedTrack);
        PlayerPrefs.Save();
        
        Camera.main.GetComponent<SaveGame_Manager>().RequestAutoSave();
        
        ShowTrack();
    }
    
    // Powerups
    
    //Laser
    
    public void Buy_Laser()
    {
        // Powerups are consumables: each purchase adds one to a stored count instead of setting an
        // ownership flag.
        int _Credits = PlayerPrefs.GetInt("Credits",0);
        if(_Credits >= PriceLaser)
        {
            SC.GetCoinsIncreament();
            _Credits = _Credits - PriceLaser;
            PlayerPrefs.SetInt("Credits",_Credits);
            PlayerPrefs.Save();
            Add_Laser();
        }
        else
        {
            AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "PowerUps_Purchase");
            
            Popup_Coins.gameObject.SetActive(true);
        }
    }
    
    public void Check_Laser()
    {
        // A count of 0, including a missing key, shows the plus icon; any other count shows the
        // counter badge with the number.
        if(PlayerPrefs.GetInt("TotalLasers",0) == 0)
        {
            ImCounterLaser.SetActive(false);
            ImPlusLaser.SetActive(true);
        }
        else
        {
            ImCounterLaser.SetActive(true);
            ImPlusLaser.SetActive(false);
            TextCounterLaser.text = PlayerPrefs.GetInt("TotalLasers",0).ToString();
        }	
    }
    
    
    //Laser
    void Add_Laser()
    {
        // Read-modify-write on the stored count, so 2 becomes 3, then it is saved at once.
        PlayerPrefs.SetInt("TotalLasers",PlayerPrefs.GetInt("TotalLasers",0)+1);
        PlayerPrefs.Save();
        
        AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_Store", "Aim_Laser");
        
        // Send an achievement event
        Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_PowerUpPurchase_Incremental();
        // Every powerup purchase reports the same incremental achievement; autosave is requested
        // after the count is saved, then the badge is redrawn from the new value.
        Camera.main.GetComponent<SaveGame_Manager>().RequestAutoSave();
        Check_Laser();
    }
    
    
    //Stops
    public void Buy_Stops()
    {
        // Same flow as Buy_Laser, for the TotalStops count.
        int _Credits = PlayerPrefs.GetInt("Credits",0);
        if(_Credits >= PriceStops)
        {
            SC.GetCoinsIncreament();
            _Credits = _Credits - PriceStops;
            PlayerPrefs.SetInt("Credits",_Credits);
            PlayerPrefs.Save();
            Add_Stops();
        }
        else
        {
            AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "PowerUps_Purchase");
            
            Popup_Coins.gameObject.SetActive(true);
        }
    }
    
    public void Check_Stops()
    {
        // Same display rule as Check_Laser, applied to TotalStops.
        if(PlayerPrefs.GetInt("TotalStops",0) == 0)
        {
            ImCounterStops.SetActive(false);
            ImPlusStops.SetActive(true);
        }
        else
        {
            ImCounterStops.SetActive(true);
            ImPlusStops.SetActive(false);
            TextCounterStops.text = PlayerPrefs.GetInt("TotalStops",0).ToString();
        }	
    }
    
    
    //Stops
    void Add_Stops()
    {
        PlayerPrefs.SetInt("TotalStops",PlayerPrefs.GetInt("TotalStops",0)+1);
        PlayerPrefs.Save();
        
        AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_Store", "Stop_Ball");
        
        // Send an achievement event
        Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_PowerUpPurchase_Incremental();
        Camera.main.GetComponent<SaveGame_Manager>().RequestAutoSave();
        Check_Stops();
    }
    
    
    //Jump
    public void Buy_Jump()
    {
        // Same flow for jumps, counted under TotalJumps.
        int _Credits = PlayerPrefs.GetInt("Credits",0);
        if(_Credits >= PriceJump)
        {
            SC.GetCoinsIncreament();
            _Credits = _Credits - PriceJump;
            PlayerPrefs.SetInt("Credits",_Credits);
            PlayerPrefs.Save();
            Add_Jump();
        }
        else
        {
            AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "PowerUps_Purchase");
            
            Popup_Coins.gameObject.SetActive(true);
        }
    }
    
    public void Check_Jump()
    {
        if(PlayerPrefs.GetInt("TotalJumps",0) == 0)
        {
            ImCounterJump.SetActive(false);
            ImPlusJump.SetActive(true);
        }
        else
        {
            ImCounterJump.SetActive(true);
            ImPlusJump.SetActive(false);
            TextCounterJump.text = PlayerPrefs.GetInt("TotalJumps",0).ToString();
        }	
    }
    
    
    //Jump
    void Add_Jump()
    {
        // Each powerup has its own key (TotalLasers, TotalStops, TotalJumps), so each Check and
        // Add pair must use the same key.
        PlayerPrefs.SetInt("TotalJumps",PlayerPrefs.GetInt("TotalJumps",0)+1);
        PlayerPrefs.Save();
        
        AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_Store", "Jump_Ball");
        
        // Send an achievement event
        Camera.main.GetComponent<AchievementHolder>().AM.SubmitAchievement_PowerUpPurchase_Incremental();
        Camera.main.GetComponent<SaveGame_Manager>().RequestAutoSave();
        Check_Jump();
    }
    
    // Footer
    
    public void OnClick_MainMenu()
    {
        // Both footer buttons load scene index 1 with the same arguments; Level_Request is the
        // only value that tells them apart.
        Level_Request = false;
        
        FindObjectOfType<Loading_Manager>().Load_Level(1,0.1f,false,false);
        
        AnalyticsManager.LogEvent_GA("Button_Clicks", "Store", "Main_Menu");
    }
    
    public void OnClick_Play()
    {
        // Play also sets GameType to 0 before loading.
        PlayerPrefs.SetInt("GameType",0);
        PlayerPrefs.Save();
        
        Level_Request = true;
        
        FindObjectOfType<Loading_Manager>().Load_Level(1,0.1f,false,false);
        
        AnalyticsManager.LogEvent_GA("Button_Clicks", "Store", "Level_Selection");
    }
    
    public void OnClick_Settings()
    {
        FindObjectOfType<SettingsCanvas>().OpenSettings();
    }
    
    public void OnClick_UnlockAll() 
    {
        // Hands the purchase to the IAP component found in the scene; Start unlocks everything on
        // later opens when Purchase_All_Balls is 1.
        FindObjectOfType<Unity_IAP>().BuyUnlockAll ();
    }
    
    public void Unlock_All_Balls()
    {
        // Unlocks tracks as well as balls: ball keys run from 1 to TotalBalls and track keys from
        // 0 to TotalTracks-1, matching ShowBall and ShowTrack.
        for (i=1;i<=TotalBalls;i++)
        {
            PlayerPrefs.SetInt("Ball_"+i.ToString()+"_Status",1);
        }
        for (i=0;i<TotalTracks;i++)
        {
            PlayerPrefs.SetInt("IsPurchaseTrack_"+i.ToString(),1);
        }
        
        PlayerPrefs.Save();
        
        // Redraws both previews so their locks disappear at once; the purchase counters used for
        // achievements are left unchanged.
        ShowBall();
        ShowTrack();
    }

    

    public void On_More_Games_Clicked(string EventName)
    {
        // The click is logged with the event name supplied by the caller before the external store
        // page is opened.
        AnalyticsManager.LogEvent_GA("Promotion_Clicks", "MoreGames", EventName);

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Game+Studio");
    }

    #endregion
}
