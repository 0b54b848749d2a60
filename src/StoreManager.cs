using UnityEngine;
using UnityEngine.UI;

// This class is used to manage purchases in the store
public class StoreManager : MonoBehaviour
{
	// Store skins scrponable object
	public Skins_Container SKC;

	[Header("Store UI")]
	// Reference to the selected button sprite- this is shown when user scrolls to a category so as to reflect which is selected;
	public Sprite S_Selected;

	// Reference to the non-selected sprite
	public Sprite S_NotSelected;

	// The text color for a selected category button
	public Color ColText_Selected;

	// The text color for a none selected category button
	public Color ColText_NotSelected;

	// Reference to the UI section in the store for selecting golf balls
	public GameObject SectionBall;

	// Reference to the UI section in the store for selecting golf courses
	public GameObject SectionTrack;

	// Reference to the UI section in the store for purchasing powerups
	public GameObject SectionPowerups;

	// Reference to the UI section in the store for selecting country flags
	public GameObject SectionFlag;

	// Reference to the UI section in the store for special offers
	public GameObject SectionSpecial;

	// Reference to the section in the store for showing options to browse the other store sections
	public GameObject FrontPanel;

	// Reference to the button in the UI that brings back the player one step in the store menu
	public GameObject ButtonBack;

	[Header("Section Ball")]
	// Reference to the game object in the scene that shows the golf ball mesh, used for changing the material to display current golf ball texture
	public Renderer Ball_Renderer;

	// Reference to the button on the store UI used to show if the current ball on preview is current golf ball
	public GameObject Button_BallSelected;

	// Reference to the button on the store UI used to show if the localy selected ball is not the established golf ball
	public GameObject Button_BallPurchase;

	// Reference to the button on the store UI used to show if the localy selected ball is not the established golf ball
	public GameObject Button_BallSelect;

	// Reference to the text in the UI that displays how much a ball costs or is selected
	public Text TextStatus_Ball;

	// Reference to the game object used to display a lock on balls that are not yet available
	public GameObject LockBall;

	// The id of the current ball
	public int CurrentBall;

	// The id of the established golf ball
	public int SelectedBall;

	// The price of a Special Ball
	public int PriceBall_Special;

	// The price of a ball
	public int PriceBall_Colors;

	// The price of a animal balls
	public int PriceBall_Animal;

	// The price of a nature balls
	public int PriceBall_Nature;

	// The price of a special balls
	public int PriceBall_Alphabet;

	// This is the id of the current ball in the country balls category
	int CurrentCountryBall;

	// This is the id of the current ball in the special balls category
	int CurrentSpecialBall;

	// This is the id of the current ball in the color balls category
	int CurrentColorBall;

	// This is the id of the current ball in the limited edition	 balls category
	int CurrentsLimitedBall;

	// This is the id of the current ball in the alphabet balls category
	int CurrentAlphabetBall;

	// This is the id of the current ball in the nature balls category
	int CurrentNatureBall;

	// This is the id of the current ball in the animal balls category
	int CurrentAnimalBall;

	// This is the total number of country balls
	int TotalCountryBalls;

	// This is the total number of special balls
	int TotalSpecialBalls;

	// This is the total number of fluid balls
	int TotalColorBalls;

	// This is the total number of limited edition balls
	int TotalLimitedBalls;

	// This is the total number of special balls
	int TotalAlphabetBalls;

	// This is the total number of nature balls
	int TotalNatureBalls;

	// This is the total number of animal balls
	int TotalAnimalBalls;

	public enum Balls_Category
	{
		Country,
		Special,
		Colors,
		Limited,
		Alphabet,
		Nature,
		Animal
	};

	// his holds the current category of the current ball on preview
	public Balls_Category BallCategory;

	// Reference to the category button in the store for selecting country balls, so as to change color and image
	public Image Im_Country;

	// Reference to the category button in the store for selecting special balls, so as to change color and image
	public Image Im_Special;

	// Reference to the category button in the store for selecting plain balls, so as to change color and image
	public Image Im_Colors;

	// Reference to the category button in the store for selecting limited edition balls, so as to change color and image
	public Image Im_Limited;

	// Reference to the category button in the store for selecting alphabet balls, so as to change color and image
	public Image Im_Alphabet;

	// Reference to the category button in the store for selecting nature balls, so as to change color and image
	public Image Im_Nature;

	// Reference to the category button in the store for selecting animal balls, so as to change color and image
	public Image Im_Animal;

	// Reference to the country balls button text
	public Text T_Country;

	// Reference to the special balls button text
	public Text T_Special;

	// Reference to the plain balls button text
	public Text T_Colors;

	// Reference to the limited edition	 balls button text
	public Text T_Limited;

	// Reference to the alphabet balls button text
	public Text T_Alphabet;

	// Reference to the nature balls button text
	public Text T_Nature;

	// Reference to the animal balls button text
	public Text T_Animal;

	// List of ids of country balls
	public int[] IDs_Country;

	// List of ids of special balls
	public int[] IDs_Special;

	// List of ids of plain balls
	public int[] IDs_Colors;

	// List of ids of limited edition	 balls
	public int[] IDs_Limited;

	// List of ids of alphabet balls
	public int[] IDs_Alphabet;

	// List of ids of nature balls
	public int[] IDs_Nature;

	// List of ids of animal balls
	public int[] IDs_Animal;

	// Reference to the mesh filter of the ball on preview
	public MeshFilter MF;

	// Reference to the golf ball mesh
	public Mesh MeshGolf;

	// Reference to the sports ball mesh
	public Mesh MeshSports;

	// Reference to the position in the UI that when crossed has the user start browsing the plain balls category skins
	public Transform Pos_Colors;

	// Reference to the position in the UI that when crossed has the user start browsing the A-Z balls category skins
	public Transform Pos_AZ;

	// Reference to the position in the UI that when crossed has the user start browsing the country balls category skins
	public Transform Pos_Country;

	// Reference to the position in the UI that when crossed has the user start browsing the special balls category skins
	public Transform Pos_Special;

	// Reference to the pan of the UI
	public Transform Pan;

	[Header("Section Track")]
	// Reference to the top renderer of the track on preview
	public Renderer R1;

	// Reference to the bottom renderer of the track on preview
	public Renderer R2;

	// Reference to the left renderer of the track on preview
	public Renderer R3;

	// Reference to the right renderer of the track on preview
	public Renderer R4;

	// Reference to the button on the store UI used to show if the current track on preview is current golf track
	public GameObject Button_TrackSelected;

	// Reference to the button on the store UI used to show if the localy selected track is not the established track
	public GameObject Button_TrackPurchase;

	// Reference to the button on the store UI used to show if the localy selected track is not the established track
	public GameObject Button_TrackSelect;

	// Reference to the text in the UI that displays how much a track costs or is selected
	public Text TextStatus_Track;

	// Reference to the game object used to display a lock on tracks that are not yet available
	public GameObject LockTrack;

	// This holds the current track on the track preview
	public int CurrentTrack;

	// This holds the id of the established golf track
	public int SelectedTrack;

	// This holds the price of a track
	public int PriceTrack;

	// This holds the total number of tracks
	public int TotalTracks;

	[Header("Section Powerup")]
	// Reference to the counter for the laser powerup
	public GameObject ImCounterLaser;

	// Reference to the plus sign for the laser powerup
	public GameObject ImPlusLaser;

	// Reference to the text of the counter for the laser powerup
	public Text TextCounterLaser;

	// Reference to the price for the laser powerup
	public int PriceLaser;

	// This tells how much the Laser powerup costs
	public Text TPriceLaser;

	// Reference to the counter for the stops powerup
	public GameObject ImCounterStops;

	// Reference to the plus sign for the stops powerup
	public GameObject ImPlusStops;

	// Reference to the text of the counter for the stops powerup
	public Text TextCounterStops;

	// Reference to the price for the stops powerup
	public int PriceStops;

	// This tells how much the Stops powerup costs
	public Text TPriceStops;

	// Reference to the counter for the jump powerup
	public GameObject ImCounterJump;

	// Reference to the plus sign for the jump powerup
	public GameObject ImPlusJump;

	// Reference to the text of the counter for the jump powerup
	public Text TextCounterJump;

	// Reference to the price for the jump powerup
	public int PriceJump;

	// This tells how much the Jump powerup costs
	public Text TPriceJump;
	
	[Header("Section Flags")]
	// Reference to the button in store UI to select a flag
	public GameObject ButtonSelectFlag;

	// Reference to the flag container
	public FlagsContainer FC;

	// Reference to the store flag renderer which shows the flag texture
	public Renderer R_Flag;

	// Reference to the counrty flag that the user selected
	public int SelectedFlag;

	// The id of the current country flag being shown in the flags section
	public int CurrentFlag;

	// Reference to the lock game object that is used when a flag is not purchased yet
	public GameObject LockFlag;

	// Reference to the text that shows when a flag was selected
	public GameObject TextSelected;

	[Header("Other Elements")]
	// Tell script if level or menu scene needed to be loaded when back button is pressed
	public static bool Level_Request;

	// Set by the menu's offers before they load the store; Start opens this section and tab once
	public enum ShowDefaultSection { GolfBalls, Flags };
	public enum ShowDefaultCategory { Nature, Animals, Halloween, Christmas, Country, Flags };
	public static ShowDefaultSection? DefaultSection;
	public static ShowDefaultCategory? DefaultCategory;

	// Reference to the popup that is shown when no enough coins to purchase an item
	public GameObject Popup_Coins;

	int i;

	// This holds the total amount of golf balls that a player has purchased
	public int TotalBallsPurchased;

	// This holds the total mount of tracks that a playe has purchased
	public int TotalTrackPurchased;

	// Reference to the achievement holder script
	public AchievementHolder AH;

	// Reference to the unit iap script
	public Unity_IAP UI;

	// Reference to the button that purchases all golf courses
	public GameObject ButtonGolfCourses;

	// Reference to the remove ads button
	public GameObject ButtonRemoveAds;

	// Reference to the all country flags button
	public GameObject ButtonCountryFlags;

	// Reference to the all country balls button
	public GameObject ButtonCountryBalls;

	// Reference to the double rewards button
	public GameObject ButtonDoubleRewards;

	// Reference to the limited editionballs button
	public GameObject ButtonLimitedEdition;

	// Reference to the limited editionballs button
	public GameObject ButtonLimitedEdition_2;

	// Reference to the all country balls and flags button
	public GameObject ButtonCountryBalls_Flags;

	// Reference to the all country balls and flags button
	public GameObject ButtonCountryBalls_Flags_2;

	// Reference to the all country balls and flags button
	public GameObject ButtonCountryBalls_Flags_3;

	// Reference to the glow gameobject in the scene that glows when a color ball is selected
	public GameObject BallGlow;

	// Reference to the more games manager script in the scene
	public MoreGames_Manager MGM;

	// Reference to the alphabet balls button
	public GameObject ButtonAlphabetBalls;

	// Reference to the nature balls button
	public GameObject ButtonNatureBalls;

	// Reference to the animal balls button
	public GameObject ButtonAnimalBalls;

	// Reference to the button that unlocks all the controllable features
	public GameObject ButtonUnlockAll;

	// Reference to the more games button
	public GameObject ButtonMoreGames;

	// Use this for initialization
	void Awake()
	{
		// Registers this instance in a static field on Unity_IAP. It runs in Awake, before any
		// Start, so purchase callbacks can reach the store's OnPurchase_ methods.
		Unity_IAP.SM = this;
	}

	/// <summary>
	/// Restores the saved ball, track and flag, opens the right tab or section, and reapplies
	/// bundle unlocks. CurrentBall is a 0-based index into the SKC arrays, but saved keys and
	/// SelectedBall are 1-based: index 4 is saved as "Ball_5_Status" and SelectedBall 5.
	/// </summary>
	void Start() 
	{
		// Save the total items to a local field
		TotalCountryBalls = IDs_Country.Length;
		// These counts bound the wraparound in OnClick_Next_Ball and OnClick_Previous_Ball. An
		// empty ID array gives 0, and indexing it on a tab switch would throw.
		TotalLimitedBalls = IDs_Limited.Length;
		TotalColorBalls = IDs_Colors.Length;
		TotalSpecialBalls = IDs_Special.Length;
		TotalAlphabetBalls = IDs_Alphabet.Length;
		TotalNatureBalls = IDs_Nature.Length;
		TotalAnimalBalls = IDs_Animal.Length;
		TotalTracks = SKC.TexturesTrack.Length;

		// If all balls were purcahsed at once, unlock them here
		if (PlayerPrefs.GetInt("Purchase_All_Balls", 0) == 1)
		{
			// This runs before the saved selection is read, so the ShowBall call inside it still
			// sees CurrentBall at 0 and the default category.
			Unlock_All_Balls();
		}

		// Get the ball that was selected previously from memory
		SelectedBall = PlayerPrefs.GetInt("Selected_Ball", 1);
		
		// Set the current ball as the ball that was selected before
		CurrentBall = SelectedBall - 1;

		//Tell script which category does the current ball fall in so as to loop throught he right lists of balls, active the specifc tab and show the correct ball
		if (SKC.BallCategory[CurrentBall] == Balls_Category.Colors)
		{
			// Get the id of the specific color ball in the list of IDs for colorful balls
			for (i = 0; i < TotalColorBalls; i++)
			{
				// This finds the ball's position in its category list so that Next and Previous
				// continue from it. If the id is not in the list, the index keeps its old value,
				// which is 0 on a fresh start.
				if (CurrentBall == IDs_Colors[i])
				{
					CurrentColorBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be of color balls
			BallCategory = Balls_Category.Colors;

			// Activate the plain balls tab
			Tab_Colors();
		} 
		else if (SKC.BallCategory[CurrentBall] == Balls_Category.Country)
		{
			// Get the id of the specific country ball in the list of IDs for country balls
			for (i = 0; i < TotalCountryBalls; i++)
			{
				if (CurrentBall == IDs_Country[i])
				{
					CurrentCountryBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be the country ones
			BallCategory = Balls_Category.Country;

			// Activate the country balls tab
			Tab_Country();
		}

		// Tell the script what category the current ball belongs to, and assign the right category and current ball id
		if (SKC.BallCategory[CurrentBall] == Balls_Category.Limited)
		{
			// Get the id of the specific limited edition	 ball in the list of IDs for limited balls
			for (i = 0; i < TotalLimitedBalls; i++)
			{
				if (CurrentBall == IDs_Limited[i])
				{
					CurrentsLimitedBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be the fluid limited ones
			BallCategory = Balls_Category.Limited;

			// Activate the limited edition balls tab
			Tab_Limited();
		}
		
		// These are separate ifs rather than else-ifs, but a ball has only one entry in
		// SKC.BallCategory, so at most one of them matches.
		if (SKC.BallCategory[CurrentBall] == Balls_Category.Special)
		{
			// Get the id of the specific special ball in the list of IDs for special balls
			for (i = 0; i < TotalSpecialBalls; i++)
			{
				if (CurrentBall == IDs_Special[i])
				{
					CurrentSpecialBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be the special ones
			BallCategory = Balls_Category.Special;

			// Activate the special balls tab
			Tab_Special();
		}

		if (SKC.BallCategory[CurrentBall] == Balls_Category.Alphabet)
		{
			// Get the id of the specific alphabet ball in the list of IDs for alphabet balls
			for (i = 0; i < TotalAlphabetBalls; i++)
			{
				if (CurrentBall == IDs_Alphabet[i])
				{
					CurrentAlphabetBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be the alphabet ones
			BallCategory = Balls_Category.Alphabet;

			// Activate the alphabet balls tab
			Tab_Alphabet();
		}

		if (SKC.BallCategory[CurrentBall] == Balls_Category.Animal)
		{
			// Get the id of the specific animal ball in the list of IDs for animal balls
			for (i = 0; i < TotalAnimalBalls; i++)
			{
				if (CurrentBall == IDs_Animal[i])
				{
					CurrentAnimalBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be the animal ones
			BallCategory = Balls_Category.Animal;

			// Activate the animal balls tab
			Tab_Animal();
		}

		if (SKC.BallCategory[CurrentBall] == Balls_Category.Nature)
		{
			// Get the id of the specific nature ball in the list of IDs for nature balls
			for (i = 0; i < TotalNatureBalls; i++)
			{
				if (CurrentBall == IDs_Nature[i])
				{
					CurrentNatureBall = i;
				}
			}
			
			// Set the category of the current ball in preview to be the nature ones
			BallCategory = Balls_Category.Nature;

			// Activate the nature balls tab
			Tab_Nature();
		}

		// See if the player bought limited edition	 packs from store and show the correct ball
		if (LimitedOfferPopup.ShowLimitedOffer)
		{
			// These static flags are set before the store loads. Each one is cleared here so the
			// redirect happens on one visit only.
			LimitedOfferPopup.ShowLimitedOffer=false;
			// Show ball section
			SelectSection_Ball();
			// Show specific balls tab
			Tab_Limited();
		} 
		else if (LimitedOfferPopup.ShowCountryBalls)
		{
			// The country-balls request opens the special-offers section, not a ball tab.
			LimitedOfferPopup.ShowCountryBalls=false;
			SelectSection_Special();
		}
		else if (LimitedOfferPopup.ShowNatureBalls)
		{
			LimitedOfferPopup.ShowNatureBalls=false;
			// Show ball section
			SelectSection_Ball();
			Tab_Nature();
		}
		else
		{
			// Show store front pane
			SelectSection_Front();
		}
		
		// Autoset first ball as always unlocked as a store skin
		PlayerPrefs.SetInt("Ball_1_Status", 1);
		// Ball key 1 (index 0) is forced to owned on every start, so at least one ball is always
		// owned.
		PlayerPrefs.Save();
		
		// Preview ball
		ShowBall ();

		// Get the track that was selected previously from memory
		SelectedTrack = PlayerPrefs.GetInt("Selected_Track", 0);
		
		// Set the current track as the track that was selected before
		CurrentTrack = SelectedTrack;
		
		// Autoset first track as always unlocked as a store skin
		PlayerPrefs.SetInt("IsPurchaseTrack_0", 1);
		// Track 0 is likewise always owned. Track keys are 0-based, unlike ball keys.
		PlayerPrefs.Save();
		
		// Preview track
		ShowTrack();

		// Get current selected country flag from memory
		SelectedFlag = PlayerPrefs.GetInt("Selected_Flag", 0);
		
		// Set current preview flag to be the same as the one that was selected before
		CurrentFlag = SelectedFlag;

		// Make sure current flag is larger than 0 as flag id zero is not a flag
		if(CurrentFlag <=0)
		{
			// Flag index 0 is skipped here and in the flag cycling, so the valid range is 1 to
			// FC.TotalFlags - 1.
			CurrentFlag = 1;
		}

		// The offers' request is read after the flag restore, because SelectSection_Flags shows
		// CurrentFlag. It overrides the front pane chosen above and is cleared for one visit only.
		if (DefaultSection == ShowDefaultSection.Flags)
		{
			SelectSection_Flags();
		}
		else if (DefaultSection == ShowDefaultSection.GolfBalls)
		{
			SelectSection_Ball();
			if (DefaultCategory == ShowDefaultCategory.Nature)
				Tab_Nature();
			else if (DefaultCategory == ShowDefaultCategory.Animals)
				Tab_Animal();
			else if (DefaultCategory == ShowDefaultCategory.Country)
				Tab_Country();
		}
		DefaultSection = null;
		DefaultCategory = null;

		// Let the achievement manager know they landed on the store - Successful connection may result from returining from advertisements
		AH.AM.SubmitAchievement_FirstOpen_Store();

		// Auto check if user already purchased a ball by searching all ball index in local memory
		for (i=1; i<=SKC.TexturesBall.Length; i++) 
		{
			// This counts keys Ball_1 up to Ball_(Length). Ball_1 is always owned, so a count
			// above 1 means at least one ball was bought or unlocked.
			if(PlayerPrefs.GetInt("Ball_"+(i).ToString()+"_Status", 0) == 1)
			{
				TotalBallsPurchased ++;
			}
			// This check sits inside the loop, so the achievement can be submitted once for every
			// later key once the count passes 1.
			if(TotalBallsPurchased>1)
			{
				AH.AM.SubmitAchievement_BallSkinPurchase_First();
			}
		}

		// Auto check if user already purchased a track by searching all track index in local memory
		for (i=0; i<TotalTracks; i++) 
		{
			if(PlayerPrefs.GetInt("IsPurchaseTrack_"+(i).ToString(), 0)==1)
			{
				TotalTrackPurchased ++;
			}
			// Track 0 is always owned, so more than 1 means a track was bought.
			if(TotalTrackPurchased>1)
			{
				AH.AM.SubmitAchievement_TrackSkinPurchase_First();
			}
		}

		// Check if the player has purchased all balls and if so send an achieve
		CheckAchievements_Ball();
		
		// Check if the player has purchased all courses and if so send an achieve
		CheckAchievements_Track();

		// Find unity iap script in the scene
		UI = FindObjectOfType<Unity_IAP>();

		// Unlock locked features in case they were previously purchased from IAP
		if(PlayerPrefs.GetInt("AllCountryBalls", 0)==1)
		{
		    // Bundles bought through IAP are stored as PlayerPrefs flags. Each is replayed on
		    // start to hide its buttons and re-mark the items it unlocks.
		    OnPurchase_AllCountryBalls();
		}
		if(PlayerPrefs.GetInt("AllCountryFlags", 0)==1)
		{
		    OnPurchase_AllCountryFlags();
		}
		if(PlayerPrefs.GetInt("AllCountryBallsAndFlags", 0)==1)
		{
		    // This calls both the balls and the flags unlock. It can overlap the two checks above
		    // with no harm, because each step only sets keys to 1 and hides buttons.
		    OnPurchase_AllCountryFlagsBalls();
		}
		if(PlayerPrefs.GetInt("Purchase_No_Ads", 0)==1)
		{
			OnPurchase_RemoveAds();
		}
		if(PlayerPrefs.GetInt("DoubleRewards", 0)==1)
		{
			OnPurchase_DoubleRewards();
		}
		if(PlayerPrefs.GetInt("AllEasterBalls", 0)==1)
		{
		    OnPurchase_AllEasterBalls();
		}
		if(PlayerPrefs.GetInt("SpringGolfBalls", 0)==1)
		{
		    OnPurchase_AllSpringBalls();
		}
		if(PlayerPrefs.GetInt("AlphabetGolfBalls", 0)==1)
		{
		    OnPurchase_AllAlphabetBalls();
		}
		if(PlayerPrefs.GetInt("AllGolfCourses", 0)==1)
		{
		    OnPurchase_AllGolfCourses();
		}
		if(PlayerPrefs.GetInt("SportsGolfBalls", 0)==1)
		{
		    OnPurchase_AllSportsBalls();
		}
		if(PlayerPrefs.GetInt("NatureGolfBalls", 0)==1)
		{
		    OnPurchase_AllNatureBalls();
		}
		if(PlayerPrefs.GetInt("AnimalGolfBalls", 0)==1)
		{
		    OnPurchase_AllAnimalBalls();
		}
		
		// till balls are ready-their list is ready, deactivate the alphabet ball button
		ButtonAlphabetBalls.SetActive(false);
	}

	// This function checks if the player has all golf balls so as to status an achievement
	private void CheckAchievements_Ball ()
	{
		// The counter is filled in Start, and each purchase adds to it.
		if (TotalBallsPurchased>=SKC.TexturesBall.Length)
		{
			AH.AM.SubmitAchievement_BallSkinPurchase_All();
		}
	}

	// This function checks if the user bought all the tracks
	private void CheckAchievements_Track ()
	{
		if (TotalTrackPurchased>=TotalTracks)
		{
			AH.AM.SubmitAchievement_TrackSkinPurchase_All();
		}
	}

	// This function marks powerups instructions panel as seen so as to not show it again
	public void CompleteShowingPowerups()
	{
		PlayerPrefs.SetInt("PowerUpInstructions", 1);
		PlayerPrefs.Save();
	}

	// This function deactivates all sections in store and shows the section for selecting golf balls for purchase
	public void SelectSection_Ball()
	{
		FrontPanel.SetActive (false);
		SectionBall.SetActive (true);
		SectionTrack.SetActive (false);
		SectionPowerups.SetActive (false);
		SectionFlag.SetActive (false);
		SectionSpecial.SetActive (false);
		ButtonBack.SetActive (true);
		// Each SelectSection_ method turns on exactly one of the six panels. ButtonBack is shown
		// everywhere except on the front panel.
		AnalyticsManager.LogEvent_GA("Store", "Click_GolfBalls", "Clicked");
	}

	// This function deactivates all sections in store and shows the section for selecting golf tracks for purchase
	public void SelectSection_Track()
	{
		FrontPanel.SetActive (false);
		SectionBall.SetActive (false);
		SectionTrack.SetActive (true);
		SectionPowerups.SetActive (false);
		SectionFlag.SetActive (false);
		SectionSpecial.SetActive (false);
		ButtonBack.SetActive (true);
		AnalyticsManager.LogEvent_GA("Store", "Click_GolfCourses", "Clicked");
	}

	// This function deactivates all sections in store and shows the section for selecting powerups for purchase
	public void SelectSection_Powerup()
	{
		FrontPanel.SetActive (false);
		SectionBall.SetActive (false);
		SectionTrack.SetActive (false);
		SectionPowerups.SetActive (true);
		SectionFlag.SetActive (false);
		SectionSpecial.SetActive (false);
		ButtonBack.SetActive (true);

		// Call this to update powerups page with correct numbers
		Check_Laser ();
		// This refreshes the counters, since power-up totals can change outside the store.
		Check_Stops ();
		Check_Jump();
		AnalyticsManager.LogEvent_GA("Store", "Click_Powerups", "Clicked");
	}

	// This function deactivates all sections in store and shows the section for selecting flags for purchase
	public void SelectSection_Flags()
	{
		FrontPanel.SetActive (false);
		SectionBall.SetActive (false);
		SectionTrack.SetActive (false);
		SectionPowerups.SetActive (false);
		SectionFlag.SetActive (true);
		SectionSpecial.SetActive (false);
		ButtonBack.SetActive (true);
		AnalyticsManager.LogEvent_GA("Store", "Click_Flags", "Clicked");
		// ShowFlag needs CurrentFlag to be 1 or more, which Start guarantees.
		ShowFlag();
	}

	// This function deactivates all sections in store and shows the section for special offers
	public void SelectSection_Special()
	{
		FrontPanel.SetActive (false);
		SectionBall.SetActive (false);
		SectionTrack.SetActive (false);
		SectionPowerups.SetActive (false);
		SectionFlag.SetActive (false);
		SectionSpecial.SetActive (true);
		ButtonBack.SetActive (true);
		AnalyticsManager.LogEvent_GA("Store", "Click_SpecialOffer", "Clicked");
	}

	// This function deactivates all sections in store except the main pane for selecting other sections
	public void SelectSection_Front()
	{
		FrontPanel.SetActive (true);
		SectionBall.SetActive (false);
		SectionTrack.SetActive (false);
		SectionPowerups.SetActive (false);
		SectionFlag.SetActive (false);
		SectionSpecial.SetActive (false);
		ButtonBack.SetActive (false);
	}

	// This function activates the tab for special balls
	public void Tab_Special()
	{
		// Each Tab_ method highlights one category button, resets the other six, and loads that
		// category's remembered ball.
		Im_Special.sprite = S_Selected;
		T_Special.color = ColText_Selected;

		Im_Colors.sprite = S_NotSelected;
		T_Colors.color = ColText_NotSelected;

		Im_Country.sprite = S_NotSelected;
		T_Country.color = ColText_NotSelected;
		
		Im_Limited.sprite = S_NotSelected;
		T_Limited.color = ColText_NotSelected;

        Im_Alphabet.sprite = S_NotSelected;
		T_Alphabet.color = ColText_NotSelected;

        Im_Animal.sprite = S_NotSelected;
		T_Animal.color = ColText_NotSelected;
		
		Im_Nature.sprite = S_NotSelected;
		T_Nature.color = ColText_NotSelected;

		// The per-category index survives tab switches, so coming back to a tab shows the ball the
		// player last viewed there.
		CurrentBall = IDs_Special[CurrentSpecialBall];
		BallCategory  = Balls_Category.Special;
		ShowBall();


		// Check the panning position in the UI so as to adjust it to eliminate an type of error
		if(Pan.position.x > Pos_Special.position.x)
		{
			// Pan forcefully- take a quick jump
			Pan.position = Pos_Special.position;
		}

		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_Special", "Viewed");	
	}

	// This function activates the tab for country balls
	public void Tab_Country()
	{
		Im_Special.sprite = S_NotSelected;
		T_Special.color = ColText_NotSelected;

		Im_Colors.sprite = S_NotSelected;
		T_Colors.color = ColText_NotSelected;

		Im_Country.sprite = S_Selected;
		T_Country.color = ColText_Selected;
		
		Im_Limited.sprite = S_NotSelected;
		T_Limited.color = ColText_NotSelected;

        Im_Alphabet.sprite = S_NotSelected;
		T_Alphabet.color = ColText_NotSelected;

        Im_Animal.sprite = S_NotSelected;
		T_Animal.color = ColText_NotSelected;
		
		Im_Nature.sprite = S_NotSelected;
		T_Nature.color = ColText_NotSelected;

		CurrentBall = IDs_Country[CurrentCountryBall];
		BallCategory  = Balls_Category.Country;
		ShowBall();


		// Check the panning position in the UI so as to adjust it to eliminate an type of error
		if(Pan.position.x < Pos_Country.position.x)
		{
			// Pan forcefully- take a quick jump
			Pan.position = Pos_Country.position;
		}

		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_Country", "Viewed");	
	}

	// This function activates the tab for limited edition balls
	public void Tab_Limited()
	{
		Im_Special.sprite = S_NotSelected;
		T_Special.color = ColText_NotSelected;

		Im_Colors.sprite = S_NotSelected;
		T_Colors.color = ColText_NotSelected;

		Im_Country.sprite = S_NotSelected;
		T_Country.color = ColText_NotSelected;
		
		Im_Limited.sprite = S_Selected;
		T_Limited.color = ColText_Selected;

        Im_Alphabet.sprite = S_NotSelected;
		T_Alphabet.color = ColText_NotSelected;

        Im_Animal.sprite = S_NotSelected;
		T_Animal.color = ColText_NotSelected;
		
		Im_Nature.sprite = S_NotSelected;
		T_Nature.color = ColText_NotSelected;

		// If current limited edition ball is not included in any package and user has not purchased it,  skip it to the next available ball
		CurrentBall = IDs_Limited[CurrentsLimitedBall];
		BallCategory  = Balls_Category.Limited;
		// A limited ball that is in no package and not owned is not shown; browsing moves on to
		// the next one. OnClick_Next_Ball applies the same rule.
		if(!SKC.BallsIncluded[CurrentBall])
		{
			if(PlayerPrefs.GetInt("Ball_"+(CurrentBall+1).ToString()+"_Status", 0) == 0)
			{
				// Skip to next
				OnClick_Next_Ball();
			}
			else
			{
				ShowBall();
			}
		}
		else
		{
			// Show ball normally
			ShowBall();
		}
		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_LimitedEdition", "Viewed");	
	}

	// This function activates the tab for color balls
	public void Tab_Colors()
	{
		Im_Special.sprite = S_NotSelected;
		T_Special.color = ColText_NotSelected;

		Im_Colors.sprite = S_Selected;
		T_Colors.color = ColText_Selected;
		
		Im_Country.sprite = S_NotSelected;
		T_Country.color = ColText_NotSelected;
		
		Im_Limited.sprite = S_NotSelected;
		T_Limited.color = ColText_NotSelected;

        Im_Alphabet.sprite = S_NotSelected;
		T_Alphabet.color = ColText_NotSelected;

        Im_Animal.sprite = S_NotSelected;
		T_Animal.color = ColText_NotSelected;
		
		Im_Nature.sprite = S_NotSelected;
		T_Nature.color = ColText_NotSelected;

		CurrentBall = IDs_Colors[CurrentColorBall];
		BallCategory  = Balls_Category.Colors;
		ShowBall();
		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_Colors", "Viewed");

		// Check the panning position in the UI so as to adjust it to eliminate an type of error
		if(Pan.position.x < Pos_Colors.position.x)
		{
			// Pan forcefully- take a quick jump
			Pan.position = Pos_Colors.position;
		}
	}

	// This function activates the tab for alphabet balls
	public void Tab_Alphabet()
	{
		Im_Special.sprite = S_NotSelected;
		T_Special.color = ColText_NotSelected;

		Im_Colors.sprite = S_NotSelected;
		T_Colors.color = ColText_NotSelected;

		Im_Country.sprite = S_NotSelected;
		T_Country.color = ColText_NotSelected;
		
		Im_Limited.sprite = S_NotSelected;
		T_Limited.color = ColText_NotSelected;

        Im_Alphabet.sprite = S_Selected;
		T_Alphabet.color = ColText_Selected;

        Im_Animal.sprite = S_NotSelected;
		T_Animal.color = ColText_NotSelected;
		
		Im_Nature.sprite = S_NotSelected;
		T_Nature.color = ColText_NotSelected;

		CurrentBall = IDs_Alphabet[CurrentAlphabetBall];
		BallCategory  = Balls_Category.Alphabet;
		ShowBall();
		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_Alphabet", "Viewed");

		// Check the panning position in the UI so as to adjust it to eliminate an type of error
		if(Pan.position.x > Pos_AZ.position.x)
		{
			// Pan forcefully- take a quick jump
			Pan.position = Pos_AZ.position;
		}
	}

	// This function activates the tab for animal balls
	public void Tab_Animal()
	{
		Im_Special.sprite = S_NotSelected;
		T_Special.color = ColText_NotSelected;

		Im_Colors.sprite = S_NotSelected;
		T_Colors.color = ColText_NotSelected;

		Im_Country.sprite = S_NotSelected;
		T_Country.color = ColText_NotSelected;
		
		Im_Limited.sprite = S_NotSelected;
		T_Limited.color = ColText_NotSelected;

        Im_Alphabet.sprite = S_NotSelected;
		T_Alphabet.color = ColText_NotSelected;

        Im_Animal.sprite = S_Selected;
		T_Animal.color = ColText_Selected;
		
		Im_Nature.sprite = S_NotSelected;
		T_Nature.color = ColText_NotSelected;

		CurrentBall = IDs_Animal[CurrentAnimalBall];
		BallCategory  = Balls_Category.Animal;
		ShowBall();
		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_Animal", "Viewed");
	}

	// This function activates the tab for nature balls
	public void Tab_Nature()
	{
		Im_Special.sprite = S_NotSelected;
		T_Special.color = ColText_NotSelected;

		Im_Colors.sprite = S_NotSelected;
		T_Colors.color = ColText_NotSelected;

		Im_Country.sprite = S_NotSelected;
		T_Country.color = ColText_NotSelected;
		
		Im_Limited.sprite = S_NotSelected;
		T_Limited.color = ColText_NotSelected;

        Im_Alphabet.sprite = S_NotSelected;
		T_Alphabet.color = ColText_NotSelected;

        Im_Animal.sprite = S_NotSelected;
		T_Animal.color = ColText_NotSelected;
		
		Im_Nature.sprite = S_Selected;
		T_Nature.color = ColText_Selected;

		CurrentBall = IDs_Nature[CurrentNatureBall];
		BallCategory  = Balls_Category.Nature;
		ShowBall();
		AnalyticsManager.LogEvent_GA("Store", "GolfBalls_Nature", "Viewed");
	}

	// This function cycles the golf balls forward
	public void OnClick_Next_Ball()
	{
		// First set current ball to the next ball
		if(BallCategory == Balls_Category.Colors)
		{
			// Set the current ball in the specific colors category since this is the category that the user is browsing
			CurrentColorBall ++;
			// Wraparound: with 5 balls, index 4 moves to 0. Previous moves index 0 to 4.
			if(CurrentColorBall >= TotalColorBalls)
			{
				CurrentColorBall = 0;
			}
			CurrentBall = IDs_Colors[CurrentColorBall];
		} 
		else if(BallCategory == Balls_Category.Country)
		{
			// Set the current ball in the country category since this is the category that the user is browsing
			CurrentCountryBall ++;
			if(CurrentCountryBall >= TotalCountryBalls)
			{
				CurrentCountryBall = 0;
			}
			CurrentBall = IDs_Country[CurrentCountryBall];
		}
		else if(BallCategory == Balls_Category.Limited)
		{
			// Set the current ball in the specific limited edition	 category since this is the category that the user is browsing
			CurrentsLimitedBall ++;
			if(CurrentsLimitedBall >= TotalLimitedBalls)
			{
				CurrentsLimitedBall = 0;
			}
			CurrentBall = IDs_Limited[CurrentsLimitedBall];
		}
		else if(BallCategory == Balls_Category.Special)
		{
			// Set the current ball in the special category since this is the category that the user is browsing
			CurrentSpecialBall ++;
			if(CurrentSpecialBall >= TotalSpecialBalls)
			{
				CurrentSpecialBall = 0;
			}
			CurrentBall = IDs_Special[CurrentSpecialBall];
		}
		else if(BallCategory == Balls_Category.Alphabet)
		{
			// Set the current ball in the alphabet category since this is the category that the user is browsing
			CurrentAlphabetBall ++;
			if(CurrentAlphabetBall >= TotalAlphabetBalls)
			{
				CurrentAlphabetBall = 0;
			}
			CurrentBall = IDs_Alphabet[CurrentAlphabetBall];
		}
		else if(BallCategory == Balls_Category.Animal)
		{
			// Set the current ball in the animal category since this is the category that the user is browsing
			CurrentAnimalBall ++;
			if(CurrentAnimalBall >= TotalAnimalBalls)
			{
				CurrentAnimalBall = 0;
			}
			CurrentBall = IDs_Animal[CurrentAnimalBall];
		}
		else if(BallCategory == Balls_Category.Nature)
		{
			// Set the current ball in the nature category since this is the category that the user is browsing
			CurrentNatureBall ++;
			if(CurrentNatureBall >= TotalNatureBalls)
			{
				CurrentNatureBall = 0;
			}
			CurrentBall = IDs_Nature[CurrentNatureBall];
		}

		// Next, check if this ball was purchased or is part of a package, so as to show it normally, otherwise auto skip it
		if (SKC.BallsIncluded[CurrentBall] || PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
		{
			ShowBall();
		}
		else
		{
			// Auto skip
			OnClick_Next_Ball();
		}
	}

	// This function cycles the golf balls backward
	public void OnClick_Previous_Ball()
	{
		// This decrement is overwritten by the category branch below.
		CurrentBall --;
		// First set current ball to the previous ball
		if(BallCategory == Balls_Category.Colors)
		{
			// Set the current ball in the specific colors category since this is the category that the user is browsing
			CurrentColorBall --;
			if(CurrentColorBall < 0)
			{
				CurrentColorBall = TotalColorBalls - 1;
			}
			CurrentBall = IDs_Colors[CurrentColorBall];
		} 
		else if(BallCategory == Balls_Category.Country)
		{
			// Set the current ball in the country category since this is the category that the user is browsing
			CurrentCountryBall --;
			if(CurrentCountryBall < 0)
			{
				CurrentCountryBall = TotalCountryBalls - 1;
			}
			CurrentBall = IDs_Country[CurrentCountryBall];
		}
		else if(BallCategory == Balls_Category.Limited)
		{
			// Set the current ball in the specific limited edition	 category since this is the category that the user is browsing
			CurrentsLimitedBall --;
			if(CurrentsLimitedBall < 0)
			{
				CurrentsLimitedBall = TotalLimitedBalls - 1;
			}
			CurrentBall = IDs_Limited[CurrentsLimitedBall];
		}
		else if(BallCategory == Balls_Category.Special)
		{
			// Set the current ball in the special category since this is the category that the user is browsing
			CurrentSpecialBall --;
			if(CurrentSpecialBall < 0)
			{
				CurrentSpecialBall = TotalSpecialBalls - 1;
			}
			CurrentBall = IDs_Special[CurrentSpecialBall];
		}
		else if(BallCategory == Balls_Category.Alphabet)
		{
			// Set the current ball in the alphabet category since this is the category that the user is browsing
			CurrentAlphabetBall --;
			if(CurrentAlphabetBall < 0)
			{
				CurrentAlphabetBall = TotalAlphabetBalls - 1;
			}
			CurrentBall = IDs_Alphabet[CurrentAlphabetBall];
		}
		else if(BallCategory == Balls_Category.Animal)
		{
			// Set the current ball in the animal category since this is the category that the user is browsing
			CurrentAnimalBall --;
			if(CurrentAnimalBall < 0)
			{
				CurrentAnimalBall = TotalAnimalBalls - 1;
			}
			CurrentBall = IDs_Animal[CurrentAnimalBall];
		}
		else if(BallCategory == Balls_Category.Nature)
		{
			// Set the current ball in the nature category since this is the category that the user is browsing
			CurrentNatureBall --;
			if(CurrentNatureBall < 0)
			{
				CurrentNatureBall = TotalNatureBalls - 1;
			}
			CurrentBall = IDs_Nature[CurrentNatureBall];
		}
		
		// Next, check if this ball was purchased or is part of a package, so as to show it normally, otherwise auto skip it
		if (SKC.BallsIncluded[CurrentBall] || PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
		{
			ShowBall();
		}
		else
		{
			// Auto skip
			OnClick_Previous_Ball();
		}
	}

	// This function shows a specific golf ball in preview
	void ShowBall()
	{
		// Use the golf mesh or the sports mesh depending on the ball
		if(SKC.meshType[CurrentBall] == Skins_Container.MeshType.MeshGolf)
		{
			// The MeshFilter is taken from Ball_Renderer's object, not from the MF field.
			Ball_Renderer.GetComponent<MeshFilter>().mesh = MeshGolf;
		}
		else 
		{
			Ball_Renderer.GetComponent<MeshFilter>().mesh = MeshSports;
		}

		// Show the correct ball preview
		Ball_Renderer.material.mainTexture = SKC.TexturesBall[CurrentBall];

		// Switch on the ball glow only for color balls
		if(BallCategory == Balls_Category.Colors)
		{
			BallGlow.SetActive(true);
		}
		else 
		{
			BallGlow.SetActive(false);
		}

		// Check if browsing one fo the available categories and show ball correctly
		if(BallCategory == Balls_Category.Colors || BallCategory == Balls_Category.Special || BallCategory == Balls_Category.Alphabet)
		{
			// Just for placement in the UI deactivate the specific section button in case it was active
			ButtonLimitedEdition.SetActive(false);
			ButtonCountryBalls.SetActive(false);
			ButtonCountryBalls_Flags.SetActive(false);
			ButtonAlphabetBalls.SetActive(false);
			ButtonNatureBalls.SetActive(false);
			ButtonAnimalBalls.SetActive(false);

			// Check if the user has already purchased the ball by checking unique ball id in local memory
			if(CurrentBall+1 == SelectedBall)
			{
				// This ball is selected already
				BallisSelected();
			}
			else if(PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
			{
				// This ball has been purchased- offer user to select it
				BallisPurchased();
			}
			else
			{
				// This ball has not been purchased- offer user to purchase it
				BallisNotPurchased();
			}
		}
		else if(BallCategory == Balls_Category.Country)
		{
			// Just for placement in the UI deactivate the specific section button in case it was active
			ButtonLimitedEdition.SetActive(false);
			ButtonAlphabetBalls.SetActive(false);
			Button_BallPurchase.SetActive(false);
			TextStatus_Ball.gameObject.SetActive(false);
			Button_BallSelect.SetActive(false);
			Button_BallSelected.SetActive(false);
			ButtonNatureBalls.SetActive(false);
			ButtonAnimalBalls.SetActive(false);

			// Check if the user has already purchased the ball  by checkings all country balls or unique ball id in local memory
			if(PlayerPrefs.GetInt("AllCountryBalls", 0)==1 || PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
			{	
				LockBall.SetActive(false);
				ButtonCountryBalls.SetActive(false);
				ButtonCountryBalls_Flags.SetActive(false);
				// Check if it is the established ball already
				if(CurrentBall+1 == SelectedBall)
				{
					// This ball is selected already- Ui will take care of enabling correct buttons
					Button_BallSelect.SetActive(false);
					Button_BallSelected.SetActive(true);
				}
				else 
				{
					// This ball is not selected already- allow user to select it
					Button_BallSelect.SetActive(true);
					Button_BallSelected.SetActive(false);
				}
			}
			else 
			{
				// This ball is not selected already- UI Text will take care of changing to ask user to select or purchase
				Button_BallSelected.SetActive(false);
				Button_BallSelect.SetActive(false);

				// This ball has not been purchased- offer user to purchase it
				LockBall.SetActive(true);
				ButtonCountryBalls.SetActive(true);
				ButtonCountryBalls_Flags.SetActive(true);
			}
		}

		// Check if browsing limited edition category and update UI correctly with right buttons
		else if(BallCategory == Balls_Category.Limited)
		{
			// Just for placement in the UI deactivate the specific section button in case it was active
			ButtonCountryBalls.SetActive(false);
			ButtonCountryBalls_Flags.SetActive(false);
			ButtonAlphabetBalls.SetActive(false);
			Button_BallSelected.SetActive(false);
			Button_BallSelect.SetActive(false);
			TextStatus_Ball.gameObject.SetActive(false);
			Button_BallPurchase.SetActive(false);
			ButtonNatureBalls.SetActive(false);
			ButtonAnimalBalls.SetActive(false);

			// Check if the user has already purchased the ball by checking unique ball id in local memory
			if(PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
			{	
				LockBall.SetActive(false);
				ButtonLimitedEdition.SetActive(false);
				// Check if it is the established ball already
				if(CurrentBall+1 == SelectedBall)
				{
					// This ball is selected already- Ui will take care of enabling correct buttons
					Button_BallSelect.SetActive(false);
					Button_BallSelected.SetActive(true);
				}
				else 
				{
					// This ball is not selected already- allow user to select it
					Button_BallSelect.SetActive(true);
					Button_BallSelected.SetActive(false);
				}
			}
			else 
			{
				// This ball is not selected already- UI Text will take care of changing to ask user to select or purchase
				Button_BallSelected.SetActive(false);
				Button_BallSelect.SetActive(false);

				// This ball has not been purchased- offer user to purchase it
				LockBall.SetActive(true);
				ButtonLimitedEdition.SetActive(true);
			}
		}
		else if(BallCategory == Balls_Category.Nature)
		{
			// Just for placement in the UI deactivate the specific section button in case it was active
			ButtonLimitedEdition.SetActive(false);
			ButtonAlphabetBalls.SetActive(false);
			ButtonCountryBalls.SetActive(false);
			ButtonCountryBalls_Flags.SetActive(false);
			ButtonAnimalBalls.SetActive(false);

			// Check if the user has already purchased the ball by checking unique ball id in local memory
			if(PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
			{
				// This ball has been purchased- offer user to select it
				LockBall.SetActive(false);
				ButtonNatureBalls.SetActive(false);
				TextStatus_Ball.gameObject.SetActive(false);
				Button_BallPurchase.SetActive(false);

				// Check if it is the established ball already
				if(CurrentBall+1 == SelectedBall)
				{
					// This ball is selected already- Ui will take care of enabling correct buttons
					Button_BallSelect.SetActive(false);
					Button_BallSelected.SetActive(true);
				}
				else 
				{
					// This ball is not selected already- allow user to select it
					Button_BallSelect.SetActive(true);
					Button_BallSelected.SetActive(false);
				}
			}
			else
			{
				// This ball is not selected already- UI Text will take care of changing to ask user to select or purchase
				Button_BallSelected.SetActive(false);
				Button_BallSelect.SetActive(false);

				// This ball has not been purchased- offer user to purchase it
				LockBall.SetActive(true);
				ButtonNatureBalls.SetActive(true);

				// Unowned nature balls show both the coin price and the bundle button.
				Button_BallPurchase.SetActive(true);
				TextStatus_Ball.gameObject.SetActive(true);
				TextStatus_Ball.text = PriceBall_Nature.ToString();
			}
		}
		else if(BallCategory == Balls_Category.Animal)
		{
			// Just for placement in the UI deactivate the specific section button in case it was active
			ButtonLimitedEdition.SetActive(false);
			ButtonAlphabetBalls.SetActive(false);
			ButtonCountryBalls.SetActive(false);
			ButtonCountryBalls_Flags.SetActive(false);
			ButtonNatureBalls.SetActive(false);

			// Check if the user has already purchased the ball by checking unique ball id in local memory
			if(PlayerPrefs.GetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 0)==1)
			{
				// This ball has been purchased- offer user to select it
				LockBall.SetActive(false);
				ButtonAnimalBalls.SetActive(false);
				TextStatus_Ball.gameObject.SetActive(false);
				Button_BallPurchase.SetActive(false);

				// Check if it is the established ball already
				if(CurrentBall+1 == SelectedBall)
				{
					// This ball is selected already- Ui will take care of enabling correct buttons
					Button_BallSelect.SetActive(false);
					Button_BallSelected.SetActive(true);
				}
				else 
				{
					// This ball is not selected already- allow user to select it
					Button_BallSelect.SetActive(true);
					Button_BallSelected.SetActive(false);
				}
			}
			else
			{
				// This ball is not selected already- UI Text will take care of changing to ask user to select or purchase
				Button_BallSelected.SetActive(false);
				Button_BallSelect.SetActive(false);

				// This ball has not been purchased- offer user to purchase it
				LockBall.SetActive(true);
				ButtonAnimalBalls.SetActive(true);

				Button_BallPurchase.SetActive(true);
				TextStatus_Ball.gameObject.SetActive(true);
				TextStatus_Ball.text = PriceBall_Animal.ToString();
			}
		}
	}

	// This function shows UI and config for when ball has been selected already
	void BallisSelected()
	{
		Button_BallSelected.SetActive(true);
		Button_BallSelect.SetActive(false);
		Button_BallPurchase.SetActive(false);
		TextStatus_Ball.text = string.Empty;
		TextStatus_Ball.gameObject.SetActive(false);
		LockBall.SetActive(false);
	}
	
	// This function activates when ball was available to select only but haven't select it as golf ball
	void BallisPurchased()
	{
		Button_BallSelected.SetActive(false);
		Button_BallSelect.SetActive(true);
		Button_BallPurchase.SetActive(false);
		TextStatus_Ball.text = string.Empty;
		TextStatus_Ball.gameObject.SetActive(false);
		LockBall.SetActive(false);
	}
	
	// This function activates when ball hasn't been purchased yet- change UI appeareance accodingly
	void BallisNotPurchased()
	{
		// This is reached only from the Colors, Special and Alphabet branch of ShowBall, which is
		// why only those three prices are set here.
		Button_BallSelected.SetActive(false);
		Button_BallSelect.SetActive(false);
		Button_BallPurchase.SetActive(true);

		// Each balls type has a different priceset in UI
		if(BallCategory == Balls_Category.Colors)
		{
			// Ball is in the colors category so set colors price
			TextStatus_Ball.text = PriceBall_Colors.ToString();
		}
		else if(BallCategory == Balls_Category.Special)
		{
			// Ball is in the special category so set special price
			TextStatus_Ball.text = PriceBall_Special.ToString();
		}
		else if(BallCategory == Balls_Category.Alphabet)
		{
			// Ball is in the alphabet category so set aplhabet category
			TextStatus_Ball.text = PriceBall_Alphabet.ToString();
		}
		TextStatus_Ball.gameObject.SetActive(true);
		LockBall.SetActive(true);
	}
	
	// This function is linked to the button in store UI which activates when player wants to purhcase a golf ball
	public void OnClick_Purchase_Ball()
	{
		// Get the player current credit balance from memory
		int Credit = PlayerPrefs.GetInt("Credits", 0);

		// Check if player has enough coins for purchase, if not show the no enough coins popup screen
		if(BallCategory == Balls_Category.Colors)
		{
			// Ball is in the colors category so set colors price
			if(Credit >= PriceBall_Colors)
			{
				// The price is checked here, then re-read and subtracted inside Purchase_Ball.
				Purchase_Ball(PriceBall_Colors);
			}
			else
			{
				AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfBall_Purchase");
				Popup_Coins.SetActive(true);
			}
		}
		else if(BallCategory == Balls_Category.Special)
		{
			// Ball is in the special category so set special price
			if(Credit >= PriceBall_Special)
			{
				Purchase_Ball(PriceBall_Special);
			}
			else
			{
				AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfBall_Purchase");
				Popup_Coins.SetActive(true);
			}
		}
		else if(BallCategory == Balls_Category.Animal)
		{
			// Ball is in the animal category so set animal price
			if(Credit >= PriceBall_Animal)
			{
				Purchase_Ball(PriceBall_Animal);
			}
			else
			{
				AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfBall_Purchase");
				Popup_Coins.SetActive(true);
			}
		}
		else if(BallCategory == Balls_Category.Nature)
		{
			// Ball is in the nature category so set nature price
			if(Credit >= PriceBall_Nature)
			{
				Purchase_Ball(PriceBall_Nature);
			}
			else
			{
				AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfBall_Purchase");
				Popup_Coins.SetActive(true);
			}
		}
		else if(BallCategory == Balls_Category.Alphabet)
		{
			// Ball is in the alphabet category so set alphabet price
			if(Credit >= PriceBall_Alphabet)
			{
				Purchase_Ball(PriceBall_Alphabet);
			}
			else
			{
				AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfBall_Purchase");
				Popup_Coins.SetActive(true);
			}
		}
	}

	// This function calculates and saves the current golf ball purchased in memory
	void Purchase_Ball(int Cost)
	{
		// Coins are deducted and the ball marked owned, both saved together, before analytics and
		// achievements run.
		PlayerPrefs.SetInt("Credits", (PlayerPrefs.GetInt("Credits", 0) - Cost));
		PlayerPrefs.SetInt("Ball_"+(CurrentBall + 1).ToString()+"_Status", 1);
		PlayerPrefs.Save();
		// Track what golf ball type was purchased.
		AnalyticsManager.LogEvent_GA("Skins_In_Store", "Golf_Balls", SKC.BallNames[CurrentBall]);

		// Check if the player has purchased all balls
		TotalBallsPurchased ++;
		CheckAchievements_Ball();

		// Automatically select the ball after purchasng it
		OnClick_Select_Ball();

		// Send an achievement for the first ball purchase
		AH.AM.SubmitAchievement_BallSkinPurchase_First();
	}

	// This function sets the current golf ball from the store as the main golf ball
	public void OnClick_Select_Ball()
	{
		// Set the selected ball 
		SelectedBall = CurrentBall + 1;

		// Save the selected ball to local memory
		PlayerPrefs.SetInt("Selected_Ball", SelectedBall);
		PlayerPrefs.Save();

		// Show ball so as to correct UI elements to select it
		ShowBall();
	}

	// This function is used to displayt the current flag that is being shown in the flags UI section
	public void ShowFlag()
	{
		// CurrentFlag indexes FC.Flags directly. Without the flags bundle, every flag can be
		// browsed, but all stay locked.
		R_Flag.material.mainTexture = FC.Flags[CurrentFlag];

		// Check if  flags were purchased in group and preview it accordingly
		if (PlayerPrefs.GetInt("AllCountryFlags", 0)==1)
		{
			LockFlag.SetActive(false);
			ButtonCountryFlags.SetActive(false);
			if (CurrentFlag == SelectedFlag)
			{
				// Current preview flag has already been selected
				ButtonSelectFlag.SetActive(false);
				TextSelected.SetActive(true);
			}
			else
			{
				// Allow user to select preview flag
				ButtonSelectFlag.SetActive(true);
				TextSelected.SetActive(false);
			}
		}
		else
		{
			// No flags were bought in a group, allow user to browse for free before making a purchase
			LockFlag.SetActive(true);
			ButtonCountryFlags.SetActive(true);
			ButtonSelectFlag.SetActive(false);
			TextSelected.SetActive(false);
		}

	}

	// This function cycles country flags in the flags UI section
	public void OnNext_Flag()
	{
		CurrentFlag ++;
		// Wraps to 1, not 0, keeping flag index 0 out of the cycle. With TotalFlags 10, the cycle
		// is 1 to 9.
		if(CurrentFlag >= FC.TotalFlags)
		{
			CurrentFlag = 1;
		}
		ShowFlag();
	}
	
	// This function cycles country flags in the flags UI section
	public void OnPrevious_Flag()
	{
		CurrentFlag --;
		if(CurrentFlag < 1)
		{
			CurrentFlag = FC.TotalFlags - 1;
		}
		ShowFlag();
	}

	// This function sets the current preview flag as the selected golf flag
	public void OnSelect_Flag()
	{
		// Save current flag as the established one
		SelectedFlag = CurrentFlag;

		// Save as local memory
		PlayerPrefs.SetInt("Selected_Flag", CurrentFlag);
		PlayerPrefs.Save();

		// The saved value is CurrentFlag, but the analytics label uses CurrentFlag+1.
		AnalyticsManager.LogEvent_GA("Flags", "Selected", "Flag_"+(CurrentFlag+1).ToString());

		// Update UI to reflect selection selection
		ShowFlag();
	}

	// This function cycles golf courses in the tracks UI section 
	public void OnClick_Next_Track()
	{
		CurrentTrack ++;
		if(CurrentTrack >= TotalTracks)
		{
			CurrentTrack = 0;
		}
		ShowTrack();
	}

	// This function cycles golf courses in the tracks UI section 
	public void OnClick_Previous_Track()
	{
		CurrentTrack --;
		if(CurrentTrack < 0)
		{
			CurrentTrack = TotalTracks - 1;
		}
		ShowTrack();
	}
	
	// This function gets the current track selected and fetches UI ones
	void ShowTrack()
	{
		R1.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
		R2.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
		R3.material.mainTexture = SKC.TexturesTrack[CurrentTrack];
		R4.material.mainTexture = SKC.TexturesTrack[CurrentTrack];

		// Check if the user has already purchased the track or has all track feature enabled by checking all golf courses or unique track id in local memory
		if(CurrentTrack == SelectedTrack)
		{
			TrackisSelected();
		}
		else if (PlayerPrefs.GetInt("AllGolfCourses")==1 || PlayerPrefs.GetInt("IsPurchaseTrack_" + (CurrentTrack).ToString(), 0)==1)
		{
			// This track has been purchased- offer user to select it
			TrackisPurchased();
		}
		else
		{
			// This track has not been purchased- offer user to purchase it
			TrackisNotPurchased();
		}
	}

	// This function shows UI and config for when track has been selected already
	void TrackisSelected()
	{
		Button_TrackSelected.SetActive(true);
		Button_TrackSelect.SetActive(false);
		Button_TrackPurchase.SetActive(false);
		TextStatus_Track.text = string.Empty;
		TextStatus_Track.gameObject.SetActive(false);
		LockTrack.SetActive(false);
		ButtonGolfCourses.SetActive(false);
	}
	
	// This function activates when track was available to select only but haven't select it as golf track
	void TrackisPurchased()
	{
		Button_TrackSelected.SetActive(false);
		Button_TrackSelect.SetActive(true);
		Button_TrackPurchase.SetActive(false);
		TextStatus_Track.gameObject.SetActive(false);
		LockTrack.SetActive(false);
		ButtonGolfCourses.SetActive(false);
	}
	
	// This function activates when track hasn't been purchased yet- change UI appeareance accodingly
	void TrackisNotPurchased()
	{
		// The coin-purchase button is hidden too, so an unowned track is offered only through the
		// all-courses bundle.
		Button_TrackSelected.SetActive(false);
		Button_TrackSelect.SetActive(false);
		Button_TrackPurchase.SetActive(false);
		TextStatus_Track.gameObject.SetActive(false);
		LockTrack.SetActive(true);
		ButtonGolfCourses.SetActive(true);
	}

	// This function is linked to the button in store UI which activates when player wants to purhcase a golf track
	public void OnClick_Purchase_Track()
	{
		// Get the player current credit balance from memory
		int Credit = PlayerPrefs.GetInt("Credits", 0);
		// The starting value is never read. It is replaced before use when the balance is enough.
		int FinalBalance = 1;

		// Check if player has enough coins for purchase, if not show that not enoug scoins popup
		if(Credit >= PriceTrack)
		{
			// Remove Credits from Account
			FinalBalance = Credit - PriceTrack;
			// The new balance and the purchase flag are saved together by the one Save below.
			PlayerPrefs.SetInt("Credits", FinalBalance);
			
			// Track in local memory that this track was purchased
			PlayerPrefs.SetInt("IsPurchaseTrack_" + (CurrentTrack).ToString(), 1);
			PlayerPrefs.Save();
			AnalyticsManager.LogEvent_GA("Skins_In_Store", "Golf_Course", "Skin_"+(CurrentTrack + 1).ToString());

			// Call achievement manager to send an achievement that the user made a purchase for the first time
			AH.AM.SubmitAchievement_TrackSkinPurchase_First();
			// The "first purchase" achievement is sent on every track purchase.
			TotalTrackPurchased ++;
			CheckAchievements_Track();
			
			// Automatically select the track after purchasng it
			OnClick_Select_Track();
		}
		else
		{
			// No enough coins- show popup
			AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "GolfCourse_Purchase");
			Popup_Coins.SetActive(true);
		}
	}

	// This function sets the current golf track from the store as the main golf track
	public void OnClick_Select_Track()
	{
		// Set the selected track 
		SelectedTrack = CurrentTrack;

		// Save the selected track to local memory
		PlayerPrefs.SetInt("Selected_Track", SelectedTrack);
		PlayerPrefs.Save();

		// Show track so as to correct UI elements to select it
		ShowTrack();
	}

	// This function is linked to the button on the store UI that becomes available when user wants to purchase a laser power up
	public void Buy_Laser()
	{
		// Get the player current credit balance from memory
		int Credit = PlayerPrefs.GetInt("Credits", 0);
		int FinalBalance;
		// Each power-up purchase takes its price from Credits and adds 1 to its counter key. Both
		// are saved before the UI refresh.
		if(Credit >= PriceLaser)
		{
			FinalBalance = Credit - PriceLaser;
			PlayerPrefs.SetInt("Credits", FinalBalance);
			PlayerPrefs.Save();
			Add_Laser();
		}
		else
		{
			AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "PowerUps_Purchase");
			// No enough coins- show popup
			Popup_Coins.SetActive(true);
		}
	}

	// This function checks if the player has some laser power ups and shows them in the UI
	public void Check_Laser()
	{
		// A count of 0 shows the plus sign in place of the counter, since both use the same spot.
		if (PlayerPrefs.GetInt("TotalLasers", 0) == 0)
		{
			// No power ups purchased, hide the counter and show the add plus sign as its the same place
			ImCounterLaser.SetActive(false);
			ImPlusLaser.SetActive(true);
		}
		else
		{
			ImCounterLaser.SetActive(true);
			ImPlusLaser.SetActive(false);
			TextCounterLaser.text = PlayerPrefs.GetInt("TotalLasers", 0).ToString ();
		}
	}

	// This function saves in memory and UI that a aser power up was bought
	void Add_Laser()
	{		
		// Save in memory the new amount of laser power ups owned
		PlayerPrefs.SetInt("TotalLasers", PlayerPrefs.GetInt("TotalLasers", 0) + 1);
		PlayerPrefs.Save();
		AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_Store", "Aim_Laser");

		// Achievements
		AH.AM.SubmitAchievement_PowerUpPurchase_Incremental();

		// Respond by asking UI to update correctly
		Check_Laser ();
	}

	// This function is linked to the button on the store UI that becomes available when user wants to purchase a stop power up
	public void Buy_Stops()
	{		
		// Get the player current credit balance from memory
		int Credit = PlayerPrefs.GetInt("Credits", 0);
		int FinalBalance;
		if(Credit >= PriceStops)
		{
			FinalBalance = Credit - PriceStops;
			PlayerPrefs.SetInt("Credits", FinalBalance);
			PlayerPrefs.Save();
			Add_Stops();
		}
		else
		{
			AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "PowerUps_Purchase");
			// No enough coins- show popup
			Popup_Coins.SetActive(true);
		}
	}
	
	// This function checks if the player has some stops power ups and shows them in the UI
	public void Check_Stops()
	{
		if (PlayerPrefs.GetInt("TotalStops", 0) == 0)
		{
			// No power ups purchased, hide the counter and show the add plus sign as its the same place
			ImCounterStops.SetActive(false);
			ImPlusStops.SetActive(true);
		}
		else
		{
			ImCounterStops.SetActive(true);
			ImPlusStops.SetActive(false);
			TextCounterStops.text = PlayerPrefs.GetInt("TotalStops", 0).ToString ();
		}
	}
	
	// This function saves in memory and UI that a stops power up was bought
	void Add_Stops()
	{		
		// Save in memory the new amount of stops power ups owned
		PlayerPrefs.SetInt("TotalStops", PlayerPrefs.GetInt("TotalStops", 0) + 1);
		PlayerPrefs.Save();
		AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_Store", "Stop_Ball");

		// Achievements
		AH.AM.SubmitAchievement_PowerUpPurchase_Incremental();
		
		// Respond by asking UI to update correctly
		Check_Stops ();
	}

	// This function is linked to the button on the store UI that becomes available when user wants to purchase a jump power up
	public void Buy_Jump()
	{		
		// Get the player current credit balance from memory
		int Credit = PlayerPrefs.GetInt("Credits", 0);
		int FinalBalance;
		if(Credit >= PriceJump)
		{
			FinalBalance = Credit - PriceJump;
			PlayerPrefs.SetInt("Credits", FinalBalance);
			PlayerPrefs.Save();
			Add_Jump();
		}
		else
		{
			AnalyticsManager.LogEvent_GA("Popups", "Not_Enough_Coins", "PowerUps_Purchase");
			// No enough coins- show popup
			Popup_Coins.SetActive(true);
		}
	}
	
	// This function checks if the player has some Jumps power ups and shows them in the UI
	public void Check_Jump()
	{
		if (PlayerPrefs.GetInt("TotalJumps", 0) == 0)
		{
			// No power ups purchased, hide the counter and show the add plus sign as its the same place
			ImCounterJump.SetActive(false);
			ImPlusJump.SetActive(true);
		}
		else
		{
			ImCounterJump.SetActive(true);
			ImPlusJump.SetActive(false);
			TextCounterJump.text = PlayerPrefs.GetInt("TotalJumps", 0).ToString ();
		}
	}
	
	// This function saves in memory and UI that a Jump power up was bought
	void Add_Jump()
	{		
		// Save in memory the new amount of Jumps power ups owned
		PlayerPrefs.SetInt("TotalJumps", PlayerPrefs.GetInt("TotalJumps", 0) + 1);
		PlayerPrefs.Save();
		AnalyticsManager.LogEvent_GA("PowerUps_Purchased", "From_Store", "Jump_Ball");

		// Achievements
		AH.AM.SubmitAchievement_PowerUpPurchase_Incremental();

		// Respond by asking UI to update correctly
		Check_Jump ();
	}

	// This function is called when back button is clicked to go back to the menu
	public void OnClick_MainMenu()
	{
		// Load menu scene since game was not paused but just started
		Level_Request = false;
		// Both exits load scene index 1. Level_Request is static so the loaded scene can read
		// which screen to open.
		FindObjectOfType <Loading_Manager> ().Load_Level (1, 0.1f, false, false);
		AnalyticsManager.LogEvent_GA("Button_Clicks", "Store", "Main_Menu");
	}
	
	// This function is called when play button is clicked
	public void OnClick_Play()
	{
		// Let game manager know it needs to start and not continue game
		PlayerPrefs.SetInt("GameType", 0);
		PlayerPrefs.Save();
		
		// Let the level select script know that it needs to be loaded immediately since called from game and not menu
		Level_Request = true;
		FindObjectOfType <Loading_Manager> ().Load_Level (1, 0.1f, false, false);
		AnalyticsManager.LogEvent_GA("Button_Clicks", "Store", "Level_Selection");
	}

	// This function opens the settings
	public void OnClick_Settings()
	{
		// Call the settings canvas to be shown
		FindObjectOfType<SettingsCanvas>().OpenSettings();
	}
	
	// This function prompts user with unlock all page from elsewhere
	public void OnClick_UnlockAll()
	{
		AnalyticsManager.LogEvent_GA("New_InApp_Products", "Unlock_All", "Clicked");
		// This looks up Unity_IAP in the scene instead of using the UI field.
		FindObjectOfType<Unity_IAP>().BuyUnlockAll();
	}
	
	// This function unlocks all skins if used IAP purchased it
	public void Unlock_All_Balls()
	{
		// Loop through all golf balls and mark thme as purchased
		for (i = 1; i <= SKC.TexturesBall.Length; i++) 
		{	
			// Ball keys are 1-based, so this runs from 1 to Length inclusive. With 120 textures,
			// that is Ball_1 to Ball_120.
			PlayerPrefs.SetInt("Ball_"+(i).ToString()+"_Status", 1);
		}

		// Loop through all tracks and mark them as purchased
		for (i = 0; i < TotalTracks; i++) 
		{	
			PlayerPrefs.SetInt("IsPurchaseTrack_"+(i).ToString(), 1);
		}

		// Flags and courses are unlocked through their own handlers, so their bundle flags and
		// buttons change in the same way.
		OnPurchase_AllCountryFlags();
		OnPurchase_AllGolfCourses();
		ButtonUnlockAll.SetActive(false);
		// This moves the more-games button to x = 0 to fill the space left by the hidden
		// unlock-all button.
		ButtonMoreGames.transform.localPosition= new Vector3(0f,ButtonMoreGames.transform.localPosition.y,ButtonMoreGames.transform.localPosition.z);
		PlayerPrefs.Save();
		ShowBall();
	}

	// Mthis tracks whena player browses the more games page, and calls more games script accordingly
	public void On_More_Games_Clicked(string EventName)
	{
		AnalyticsManager.LogEvent_GA("Promotion_Clicks", "MoreGames", EventName);

		// A destroyed or unassigned Unity object tests as false.
		if(MGM)
		{
			MGM.OnMG_Click ();
		}
	}
	
	// This function is linked to the UI buton that triggers IAP for balls
	public void IAP_AllCountryBalls()
	{
		// UI is filled in Start by FindObjectOfType. If there is no Unity_IAP in the scene, the
		// click does nothing and is not logged.
		if(UI)
		{
			UI.BuyAllCountryBalls();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_Country_Balls", "Clicked");
		}
	}

	// This function is linked to the UI buton that triggers IAP for flags
	public void IAP_AllCountryFlags()
	{
		if(UI)
		{
			UI.BuyAllCountryFlags();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_Country_Flags", "Clicked");
		}
	}

	// This function is linked to the UI buton that triggers IAP for balls and flags
	public void IAP_AllCountryBallsAndFlags()
	{
		if(UI)
		{
			UI.BuyCountryBallsAndFlags();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_Country_Balls_Flags", "Clicked");
		}
	}

	// This function is linked to the UI buton that triggers IAP for balls
	public void IAP_AllSportsBalls()
	{
		if(UI)
		{
			UI.BuySporsBalls();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_Sports_Balls", "Clicked");
		}
	}

	// This function is linked to the UI buton that triggers IAP for balls
	public void IAP_AllAlphabetBalls()
	{
		if(UI)
		{
			UI.BuyAlphabetGolfBalls();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "ALl_Alphabet_GolfBalls", "Clicked");
		}
	}
	
	// This function is linked to the UI buton that triggers IAP for remove ads
	public void IAP_RemoveAds()
	{
		if(UI)
		{
			UI.BuyRemoveAds();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "Remove_Ads", "Clicked");
		}
	}
	
	// This function is linked to the UI buton that triggers IAP for double rewards
	public void IAP_DoubleRewards()
	{
		if(UI)
		{
			UI.BuyDoubleRewards();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "Double_Rewards", "Clicked");
		}
	}
	
	// This function is linked to the UI buton that triggers IAP for golf courses
	public void IAP_AllGolfCourses()
	{
		if(UI)
		{
			UI.BuyAllGolfCourses();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_GolfCourses", "Clicked");
		}
	}
	
	// This function is linked to the UI buton that triggers IAP for nature balls
	public void IAP_AllNatureBalls()
	{
		if(UI)
		{
			UI.BuyNatureBalls();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_NatureBalls", "Clicked");
		}
	}

	// This function is linked to the UI buton that triggers IAP for animal balls
	public void IAP_AllAnimalBalls()
	{
		if(UI)
		{
			UI.BuyAnimalBalls();
			AnalyticsManager.LogEvent_GA("New_InApp_Products", "All_AnimalBalls", "Clicked");
		}
	}
	
	// This function is activated when the player purchases all Easter golf balls
	public void OnPurchase_AllEasterBalls()
	{
		// Loop and purchase these golf balls
		for (i = 66; i <= 70; i++) 
		{	
			// These are indices 66 to 70, written as keys Ball_67 to Ball_71.
			PlayerPrefs.SetInt("Ball_"+(i+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}
	}
	
	// This function is activated when the player purchases all Spring theme golf balls
	public void OnPurchase_AllSpringBalls()
	{
		// Loop and purchase these golf balls
		for (i = 72; i <= 77; i++) 
		{	
			// Indices 72 to 77 map to keys Ball_73 to Ball_78.
			PlayerPrefs.SetInt("Ball_"+(i+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}

		ShowBall();
	}
	
	// This function is activated when the player purchases all sports golf balls
	public void OnPurchase_AllSportsBalls()
	{
		// Update relevant UI buttons
		ButtonLimitedEdition.SetActive(false);
		// The second limited-edition button is dimmed and disabled rather than hidden, so the
		// layout keeps its place.
		ButtonLimitedEdition_2.GetComponent<CanvasGroup>().alpha = 0.5f;
		ButtonLimitedEdition_2.GetComponent<CanvasGroup>().interactable = false;
		// Loop and purchase these golf balls
		for (i = 109; i <= 117; i++) 
		{	
			// Indices 109 to 117 map to keys Ball_110 to Ball_118.
			PlayerPrefs.SetInt("Ball_"+(i+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}
		ShowBall();
	}

	// This function is activated when the player purchases all alphabet golf balls
	public void OnPurchase_AllAlphabetBalls()
	{
		ButtonAlphabetBalls.SetActive(false);
		// Loop and purchase these golf balls
		for (i = 83; i <= 108; i++) 
		{	
			// Indices 83 to 108 map to keys Ball_84 to Ball_109.
			PlayerPrefs.SetInt("Ball_"+(i+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}
		ShowBall();
	}
	
	// This function is activated when the player purchases all country balls
	public void OnPurchase_AllCountryBalls()
	{
		// Hides or dims every bundle button that offers country balls.
		ButtonCountryBalls.SetActive(false);
		ButtonCountryBalls_Flags.SetActive(false);
		ButtonCountryBalls_Flags_2.GetComponent<CanvasGroup>().alpha = 0.5f;
		ButtonCountryBalls_Flags_2.GetComponent<CanvasGroup>().interactable = false;
		ButtonCountryBalls_Flags_3.SetActive(false);

		// Loop and purchase country balls
		for (i = 0; i < IDs_Country.Length; i++) 
		{	
			// IDs_Country holds 0-based indices, so 1 is added to build the key.
			PlayerPrefs.SetInt("Ball_"+(IDs_Country[i]+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}

		ShowBall();
	}

	// This function is activated when the player purchases all golf courses
	public void OnPurchase_AllGolfCourses()
	{
		ButtonGolfCourses.SetActive(false);

		// Loop and purchase golf courses
		for (i = 0; i < SKC.IDs_Track.Length; i++) 
		{	
			// Track keys are 0-based, so the ids in SKC.IDs_Track are used as they are.
			PlayerPrefs.SetInt("IsPurchaseTrack_"+(SKC.IDs_Track[i]).ToString(), 1);
			PlayerPrefs.Save();
		}

		ShowTrack();
	}

	// This function is activated when the player purchases all nature balls
	public void OnPurchase_AllNatureBalls()
	{
		ButtonNatureBalls.SetActive(false);

		// Loop and purchase nature balls
		for (i = 0; i < IDs_Nature.Length; i++) 
		{	
			PlayerPrefs.SetInt("Ball_"+(IDs_Nature[i]+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}

		ShowBall();
	}

	// This function is activated when the player purchases all animal balls
	public void OnPurchase_AllAnimalBalls()
	{
		ButtonAnimalBalls.SetActive(false);

		// Loop and purchase animal balls
		for (i = 0; i < IDs_Animal.Length; i++) 
		{	
			PlayerPrefs.SetInt("Ball_"+(IDs_Animal[i]+1).ToString()+"_Status", 1);
			PlayerPrefs.Save();
		}

		ShowBall();
	}

	// This function is activated when the player purchases all country flags
	public void OnPurchase_AllCountryFlags()
	{
		// Mark allContryflags status as purchased in memory
		PlayerPrefs.SetInt("AllCountryFlags", 1);
		PlayerPrefs.Save();

		// Update relevant UI buttons
		ButtonCountryFlags.SetActive(false);
		ButtonCountryBalls_Flags.SetActive(false);
		ButtonCountryBalls_Flags_2.GetComponent<CanvasGroup>().alpha = 0.5f;
		ButtonCountryBalls_Flags_2.GetComponent<CanvasGroup>().interactable = false;
		ButtonCountryBalls_Flags_3.SetActive(false);

		ShowFlag();
	}
	
	// This function is activated when the player purchases all country flags and balls
	public void OnPurchase_AllCountryFlagsBalls()
	{
		// Run both functions 
		OnPurchase_AllCountryBalls();
		// The balls step writes no AllCountryBalls flag; only the flags step persists its own
		// flag.
		OnPurchase_AllCountryFlags();
	}
	
	// This function is activated when the player purchases remove ads
	public void OnPurchase_RemoveAds()
	{
		// Update relevant UI buttons
		ButtonRemoveAds.GetComponent<CanvasGroup>().alpha = 0.5f;
		// Remove-ads and double-rewards only dim their buttons; the effect of the purchase is
		// handled elsewhere.
		ButtonRemoveAds.GetComponent<CanvasGroup>().interactable = false;
	}
	
	// This function is activated when the player purchases double rewards
	public void OnPurchase_DoubleRewards()
	{
		// Update relevant UI buttons
		ButtonDoubleRewards.GetComponent<CanvasGroup>().alpha = 0.5f;
		ButtonDoubleRewards.GetComponent<CanvasGroup>().interactable = false;
	}
}
