/*
 * Exercises StoreManager's sections for balls, power-ups, tracks and flags, plus opening the store
 * from the limited-offer popup and leaving it for the menu. BuildStore sets up a store over the
 * nine balls in Categories, three tracks and three flag textures. It fills the remaining
 * references and gives the renderers materials, then activates the store and runs one frame.
 * Progress lives in PlayerPrefs, so several tests destroy the store and build it again to see what
 * a fresh store reads back. The constructor clears the static requests on StoreManager and
 * LimitedOfferPopup, which would otherwise outlast a test.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    public StoreTests()
    {
        Engine.Reset();
        StoreManager.DefaultSection = null;
        StoreManager.DefaultCategory = null;
        StoreManager.Level_Request = false;
        LimitedOfferPopup.ShowLimitedOffer = false;
        LimitedOfferPopup.ShowCountryBalls = false;
        LimitedOfferPopup.ShowNatureBalls = false;
    }

    // Balls by index: 0-2 colours (2 in no package), 3 special, 4 nature, 5 animal, 6 country,
    // 7 limited, 8 alphabet. Three tracks, three flags (flag 0 is not a flag).
    static readonly StoreManager.Balls_Category[] Categories =
    {
        StoreManager.Balls_Category.Colors, StoreManager.Balls_Category.Colors, StoreManager.Balls_Category.Colors,
        StoreManager.Balls_Category.Special, StoreManager.Balls_Category.Nature, StoreManager.Balls_Category.Animal,
        StoreManager.Balls_Category.Country, StoreManager.Balls_Category.Limited, StoreManager.Balls_Category.Alphabet
    };

    // The store scene: StoreManager with its references filled as the scene hands them in, its
    // containers active, and an achievement holder that finds the scene's AchievementManager.
    static StoreManager BuildStore()
    {
        // Reuses an AchievementManager that already exists, such as one from a store built earlier
        // in the same test. Each ID_ field is named after itself, so reports arrive under keys
        // such as PowerUpBuy_5.
        AchievementManager AM = Object.FindObjectOfType<AchievementManager>() ?? new GameObject("AM").AddComponent<AchievementManager>();
        Scene.AchievementIds(AM);
        GameObject g = new GameObject("Store");
        // Kept inactive until every reference is set, so the store's Awake sees the full setup.
        g.SetActive(false);
        StoreManager SM = g.AddComponent<StoreManager>();
        // Each list maps a category to ball indices into the Skins_Container arrays below: three
        // colour balls and one ball in each other category.
        SM.IDs_Colors = new[] { 0, 1, 2 };
        SM.IDs_Special = new[] { 3 };
        SM.IDs_Nature = new[] { 4 };
        SM.IDs_Animal = new[] { 5 };
        SM.IDs_Country = new[] { 6 };
        SM.IDs_Limited = new[] { 7 };
        SM.IDs_Alphabet = new[] { 8 };
        // Colour balls cost 100, nature balls 200 and each power-up 100; the credit amounts in the
        // tests (500, 99, 300) are chosen against these prices.
        SM.PriceBall_Colors = 100;
        SM.PriceBall_Nature = 200;
        SM.PriceLaser = SM.PriceStops = SM.PriceJump = 100;
        SM.SKC = new GameObject("Skins").AddComponent<Skins_Container>();
        SM.SKC.TexturesBall = Categories.Select(c => (Texture)new Texture2D(2, 2)).ToArray();
        SM.SKC.BallNames = Categories.Select((c, i) => "Ball" + i).ToArray();
        SM.SKC.BallCategory = Categories;
        // Ball 2 is the only one marked as not included, and the browsing test relies on that.
        SM.SKC.BallsIncluded = Categories.Select((c, i) => i != 2).ToArray();
        SM.SKC.meshType = new Skins_Container.MeshType[Categories.Length];
        SM.SKC.TexturesTrack = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
        SM.SKC.IDs_Track = new[] { 0, 1, 2 };
        SM.FC = new GameObject("Flags").AddComponent<FlagsContainer>();
        SM.FC.Flags = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
        SM.AH = new GameObject("Main Camera").AddComponent<AchievementHolder>();
        Engine.Fill(SM);
        foreach (Renderer r in new[] { SM.Ball_Renderer, SM.R1, SM.R2, SM.R3, SM.R4, SM.R_Flag })
            r.sharedMaterial = new Material((Shader)null);
        SM.Ball_Renderer.gameObject.AddComponent<MeshFilter>();
        foreach (GameObject b in new[] { SM.ButtonCountryBalls_Flags_2, SM.ButtonLimitedEdition_2 })
            b.AddComponent<CanvasGroup>();
        // The coins popup starts hidden, so finding it active later means a purchase fell short.
        SM.Popup_Coins.SetActive(false);
        g.SetActive(true);
        Engine.Step();
        return SM;
    }

    [Fact]
    public void BuyingABallWithCoins_SelectsIt_AndTheStoreReopensOnIt()
    {
        // 500 credits buy the 100-credit colour ball and leave 400, which ShowCoins writes into
        // its Text.
        PlayerPrefs.SetInt("Credits", 500);
        Text coins = new GameObject("Coins").AddComponent<Text>();
        coins.gameObject.AddComponent<ShowCoins>().TCredits = coins;
        StoreManager SM = BuildStore();
        Assert.True(SM.FrontPanel.activeSelf);
        Assert.Equal("500", coins.text);

        SM.SelectSection_Ball();
        // Next from ball 0 lands on ball 1, which is locked and priced at 100.
        SM.OnClick_Next_Ball();
        Assert.Equal(1, SM.CurrentBall);
        Assert.True(SM.Button_BallPurchase.activeSelf);
        Assert.True(SM.LockBall.activeSelf);
        Assert.Equal("100", SM.TextStatus_Ball.text);

        SM.OnClick_Purchase_Ball();
        Engine.Step();
        Assert.Equal("400", coins.text);
        // CurrentBall is zero-based but the PlayerPrefs keys are one-based: ball 1 is saved as
        // Ball_2_Status and selected as Selected_Ball 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Ball_2_Status", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_Ball", 0));
        Assert.True(SM.Button_BallSelected.activeSelf);
        Assert.False(SM.LockBall.activeSelf);

        // Back in the store later: the bought ball is the one on show, in its own tab.
        Object.Destroy(SM.gameObject);
        Engine.Step();
        // A rebuilt store opens on the selected ball, so CurrentBall is 1 again in the Colors tab;
        // stepping back to ball 0 shows Select rather than Selected.
        SM = BuildStore();
        Assert.Equal(1, SM.CurrentBall);
        Assert.Equal(StoreManager.Balls_Category.Colors, SM.BallCategory);
        Assert.True(SM.Button_BallSelected.activeSelf);
        SM.OnClick_Previous_Ball();
        Assert.Equal(0, SM.CurrentBall);
        Assert.True(SM.Button_BallSelect.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BrowsingBalls_SkipsUnofferedOnes_AndOffersBundleOnlyBallsByTheirBundle()
    {
        StoreManager SM = BuildStore();
        SM.SelectSection_Ball();

        // Ball 2 is in no package and not owned: browsing passes over it both ways.
        SM.OnClick_Next_Ball();
        // The first press lands on ball 1; this one skips ball 2 and wraps within the colour tab
        // to 0. Previous from 0 wraps back to 1 the same way.
        SM.OnClick_Next_Ball();
        Assert.Equal(0, SM.CurrentBall);
        SM.OnClick_Previous_Ball();
        Assert.Equal(1, SM.CurrentBall);

        // Once owned it is shown.
        PlayerPrefs.SetInt("Ball_3_Status", 1);
        // Owning ball 2 (key Ball_3_Status) brings it into the cycle, and because it is owned its
        // button is Select.
        SM.OnClick_Next_Ball();
        Assert.Equal(2, SM.CurrentBall);
        Assert.True(SM.Button_BallSelect.activeSelf);

        // A country ball is sold only in the country bundle.
        SM.Tab_Country();
        // Changing tab jumps to the first ball of that category, 6 for country. It shows the lock
        // and the bundle button, with neither a purchase nor a select button.
        Assert.Equal(6, SM.CurrentBall);
        Assert.True(SM.LockBall.activeSelf);
        Assert.True(SM.ButtonCountryBalls.activeSelf);
        Assert.False(SM.Button_BallPurchase.activeSelf);
        Assert.False(SM.Button_BallSelect.activeSelf);

        // A nature ball shows its own coin price beside its bundle.
        SM.Tab_Nature();
        // The nature tab opens on ball 4 and offers both its 200-coin purchase and its bundle.
        Assert.Equal(4, SM.CurrentBall);
        Assert.True(SM.Button_BallPurchase.activeSelf);
        Assert.True(SM.ButtonNatureBalls.activeSelf);
        Assert.Equal("200", SM.TextStatus_Ball.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TooFewCoins_BuysNothing_AndShowsTheCoinsPopup()
    {
        // 99 credits is one short of every 100-credit price.
        PlayerPrefs.SetInt("Credits", 99);
        StoreManager SM = BuildStore();
        SM.SelectSection_Ball();
        SM.OnClick_Next_Ball();

        SM.OnClick_Purchase_Ball();
        Assert.True(SM.Popup_Coins.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Ball_2_Status", 0));
        // With a default of 1, this passes only if Selected_Ball was never written.
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Ball", 1));

        SM.Popup_Coins.SetActive(false);
        SM.SelectSection_Powerup();
        SM.Buy_Laser();
        Assert.True(SM.Popup_Coins.activeSelf);
        // A failed power-up purchase leaves the count at zero, the plus icon showing and the
        // credits untouched.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalLasers", 0));
        Assert.True(SM.ImPlusLaser.activeSelf);
        Assert.Equal(99, PlayerPrefs.GetInt("Credits", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BuyingPowerUps_FillsTheCountsThePowerUpsRead_AndStepsTheAchievement()
    {
        // Signed in so the power-up achievements are reported; 300 credits pay for exactly three
        // 100-credit power-ups.
        Scene.SignIn();
        PlayerPrefs.SetInt("Credits", 300);
        PlayerPrefs.SetInt("TotalJumps", 2);
        StoreManager SM = BuildStore();
        SM.SelectSection_Powerup();
        Assert.True(SM.ImPlusLaser.activeSelf);
        // A jump count of 2 stored beforehand shows on opening, and buying one more makes it 3.
        Assert.Equal("2", SM.TextCounterJump.text);

        SM.Buy_Laser();
        SM.Buy_Stops();
        SM.Buy_Jump();

        Assert.Equal(0, PlayerPrefs.GetInt("Credits", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLasers", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalStops", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalJumps", 0));
        // Once a laser is owned, its counter replaces the plus icon.
        Assert.True(SM.ImCounterLaser.activeSelf);
        Assert.False(SM.ImPlusLaser.activeSelf);
        Assert.Equal("1", SM.TextCounterStops.text);
        Assert.Equal("3", SM.TextCounterJump.text);
        // Each of the three purchases steps PowerUpBuy_5 by one, and PowerUpBuy_1st is reported
        // complete.
        Assert.Equal(3, PlayGamesStandIn.IncrementedSteps["PowerUpBuy_5"]);
        Assert.Equal(100.0, PlayGamesStandIn.ReportedProgress["PowerUpBuy_1st"]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Tracks_OwnedOnesAreSelectable_OthersOnlyThroughTheCoursesBundle()
    {
        // Track ownership comes from the IsPurchaseTrack_ keys, and this one is set before the
        // store starts. A track that is not owned offers the courses bundle, never a coin
        // purchase.
        PlayerPrefs.SetInt("IsPurchaseTrack_2", 1);
        StoreManager SM = BuildStore();
        SM.SelectSection_Track();
        Assert.True(SM.Button_TrackSelected.activeSelf);

        SM.OnClick_Next_Track();
        Assert.True(SM.LockTrack.activeSelf);
        Assert.True(SM.ButtonGolfCourses.activeSelf);
        Assert.False(SM.Button_TrackPurchase.activeSelf);

        SM.OnClick_Next_Track();
        Assert.True(SM.Button_TrackSelect.activeSelf);
        SM.OnClick_Select_Track();
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_Track", 0));
        Assert.True(SM.Button_TrackSelected.activeSelf);

        SM.OnClick_Next_Track();
        // The selection is saved as Selected_Track 2, and moving on to track 0 shows Select, not
        // Selected.
        Assert.Equal(0, SM.CurrentTrack);
        Assert.True(SM.Button_TrackSelect.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Flags_CycleWithoutFlagZero_AndAreSelectableOnlyOnceTheFlagsAreBought()
    {
        StoreManager SM = BuildStore();
        SM.SelectSection_Flags();
        // Flag 0 is never shown: the section opens on flag 1, two Next presses go from 1 to 2 and
        // back to 1, and Previous from 1 wraps to 2.
        Assert.Equal(1, SM.CurrentFlag);
        // Without the flags bundle, each flag shows the lock and no select button.
        Assert.True(SM.LockFlag.activeSelf);
        Assert.False(SM.ButtonSelectFlag.activeSelf);
        SM.OnNext_Flag();
        SM.OnNext_Flag();
        Assert.Equal(1, SM.CurrentFlag);
        SM.OnPrevious_Flag();
        Assert.Equal(2, SM.CurrentFlag);

        // The flags bundle, bought earlier, is replayed when the store starts.
        Object.Destroy(SM.gameObject);
        Engine.Step();
        // AllCountryFlags is set only after the first store is gone, so the rebuilt store must
        // read it when it starts.
        PlayerPrefs.SetInt("AllCountryFlags", 1);
        SM = BuildStore();
        SM.SelectSection_Flags();
        Assert.False(SM.LockFlag.activeSelf);
        Assert.False(SM.ButtonCountryFlags.activeSelf);
        SM.OnNext_Flag();
        SM.OnSelect_Flag();
        // Here the flag index and the stored value match: one Next from flag 1 gives 2, and 2 is
        // what gets saved.
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_Flag", 0));
        Assert.True(SM.TextSelected.activeSelf);
        Assert.False(SM.ButtonSelectFlag.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LimitedOfferPopup_OpensTheStoreOnTheSectionItAskedFor_Once()
    {
        // The persistent managers are built first. After 0.2 seconds the active scene has build
        // index 2, where the test builds the store.
        Scene.Managers();
        Scene.Inactive<LimitedOfferPopup>().OnClick_CountryBalls();
        Engine.Run(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // A store built after the load reads the popup's request: it opens the special section
        // instead of the front panel and clears the flag, so the request applies only once.
        StoreManager SM = BuildStore();
        Assert.True(SM.SectionSpecial.activeSelf);
        Assert.False(SM.FrontPanel.activeSelf);
        Assert.False(LimitedOfferPopup.ShowCountryBalls);

        Scene.Inactive<LimitedOfferPopup>().OnClick_NatureBalls();
        Engine.Run(0.2f);
        // The nature request opens the ball section on ball 4, the first nature ball.
        SM = BuildStore();
        Assert.True(SM.SectionBall.activeSelf);
        Assert.Equal(4, SM.CurrentBall);
        Assert.False(LimitedOfferPopup.ShowNatureBalls);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayButton_LeavesForTheMenuOnLevelSelection()
    {
        // Load_Level first moves the game to build index 2. GameType is then set to 1, so the test
        // can see Play reset it to 0.
        Scene.Managers().Load_Level(2, 0.1f, false, false);
        Engine.Run(0.2f);
        PlayerPrefs.SetInt("GameType", 1);
        BuildStore().OnClick_Play();
        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("GameType", 1));

        // A menu UI built inactive, with level selection hidden, shows on waking that Play's
        // request opens level selection instead of the main menu and is then cleared.
        Main_Menu_UI MMU = Engine.Fill(Scene.Inactive<Main_Menu_UI>());
        MMU.BT.gameObject.SetActive(false);
        MMU.Panel_LevelSelection.SetActive(false);
        MMU.gameObject.SetActive(true);
        Engine.Step();

        Assert.True(MMU.Panel_LevelSelection.activeSelf);
        Assert.False(MMU.Panel_MainMenu.activeSelf);
        Assert.False(StoreManager.Level_Request);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnlockAllBought_OwnsEveryBall_AndReportsTheAllBallsAchievement()
    {
        Scene.SignIn();
        // Signed in, with Purchase_All_Balls set before the store starts. At start-up every key
        // from Ball_1_Status to Ball_9_Status becomes 1, the first track is owned, the unlock
        // button hides, and both ball achievements are reported complete.
        PlayerPrefs.SetInt("Purchase_All_Balls", 1);
        StoreManager SM = BuildStore();

        Assert.All(Enumerable.Range(1, Categories.Length), n => Assert.Equal(1, PlayerPrefs.GetInt("Ball_" + n + "_Status", 0)));
        Assert.Equal(1, PlayerPrefs.GetInt("IsPurchaseTrack_1", 0));
        Assert.False(SM.ButtonUnlockAll.activeSelf);
        Assert.Equal(100.0, PlayGamesStandIn.ReportedProgress["BallSkin_All"]);
        Assert.Equal(100.0, PlayGamesStandIn.ReportedProgress["BallSkin_1st"]);
        Assert.Empty(Engine.Errors);
    }
}
