using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Google Play Games for the whole game: sign-in, achievements UI and the cloud copy of the
/// progress. Lives across scenes; each scene's SettingsCanvas hands it its overlay, popups and
/// login button on Start.
/// </summary>
public class GPGS_Manager : MonoBehaviour
{
    // Set by SettingsCanvas. The overlay covers the screen while Play Games works.
    public Text Tex_Overlay;
    public GameObject G_Overlay;
    // Result of saving or loading the profile.
    public Text Tex_Popup;
    public GameObject G_Popup;
    // Result of signing in, and the request to sign in first.
    public GameObject PopupGPGS;
    public Text T_Popup;
    public GameObject ButtonLogin;

    // Shown by the multiplayer screen before and without sign-in.
    public string PlayerName = "Guest";

    // Upper bounds of the numbered ball and track keys carried in a saved game.
    public int MaxBalls = 300;
    public int MaxTracks = 50;

    private const string SaveFileName = "MiniGolf_Progress";

    private static GPGS_Manager instance;

    private static readonly string[] ProgressKeys =
    {
        "Credits", "Levels_Played", "TotalLasers", "TotalStops", "TotalJumps", "TotalBonus",
        "CollectedRewards", "Selected_Ball", "Selected_Track", "Selected_Flag"
    };

    void Awake()
    {
        if (instance && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        // AchievementManager reports through PlayGamesPlatform.Instance, so it is activated here
        // before any scene can report.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    void Start()
    {
        if (instance != this)
        {
            return;
        }

        // A player who signed in before is signed in again quietly, without overlay or popup.
        if (PlayerPrefs.GetInt("IsLoggedIn", 0) == 1 && !Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    OnSignedIn();
                }
                else
                {
                    PlayerPrefs.DeleteKey("IsLoggedIn");
                    PlayerPrefs.Save();
                    UpdateSettingsCanvas();
                }
            });
        }
    }

    public void LoginManually()
    {
        ShowOverlay("Signing in...");

        Social.localUser.Authenticate((bool success) => {
            HideOverlay();

            if (success)
            {
                OnSignedIn();
                ShowPopup_GPGS("Signed in as " + PlayerName);
            }
            else
            {
                if (ButtonLogin)
                {
                    ButtonLogin.SetActive(true);
                }
                ShowPopup_GPGS("Sign-in failed. Please check your connection and try again.");
            }
        });
    }

    void OnSignedIn()
    {
        if (!string.IsNullOrEmpty(Social.localUser.userName))
        {
            PlayerName = Social.localUser.userName;
        }
        PlayerPrefs.SetInt("IsLoggedIn", 1);
        PlayerPrefs.Save();
        UpdateSettingsCanvas();
    }

    void UpdateSettingsCanvas()
    {
        SettingsCanvas SC = FindObjectOfType<SettingsCanvas>();
        if (SC)
        {
            SC.UpdateProfileSection();
        }
    }

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            ShowPopup_GPGS("Please sign in to Google Play Games to see your achievements.");
        }
    }

    /// <summary>
    /// Writes the progress kept in PlayerPrefs to the Play Games saved game.
    /// </summary>
    public void AutoSave_Data()
    {
        byte[] data = Encoding.UTF8.GetBytes(Progress_ToString());

        OpenSavedGame("save", "Saving", (ISavedGameMetadata game) => {
            SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().Build();
            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, update, data, (SavedGameRequestStatus commitStatus, ISavedGameMetadata saved) => {
                HideOverlay();
                if (commitStatus == SavedGameRequestStatus.Success)
                {
                    ShowPopup("Your progress is saved.");
                }
                else
                {
                    ShowPopup("Saving failed. Please try again.");
                }
            });
        });
    }

    /// <summary>
    /// Reads the Play Games saved game back into PlayerPrefs.
    /// </summary>
    public void LoadGameNow()
    {
        OpenSavedGame("load", "Loading", (ISavedGameMetadata game) => {
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, (SavedGameRequestStatus readStatus, byte[] data) => {
                HideOverlay();
                if (readStatus != SavedGameRequestStatus.Success)
                {
                    ShowPopup("Loading failed. Please try again.");
                }
                else if (data == null || data.Length == 0)
                {
                    ShowPopup("No saved progress was found.");
                }
                else
                {
                    Progress_FromString(Encoding.UTF8.GetString(data));
                    ShowPopup("Your progress is loaded.");
                }
            });
        });
    }

    // Signed in, opens the saved game under the overlay and hands it on; otherwise asks for
    // sign-in. A failed open hides the overlay and says so.
    void OpenSavedGame(string Verb, string Doing, System.Action<ISavedGameMetadata> Then)
    {
        if (!Social.localUser.authenticated)
        {
            ShowPopup_GPGS("Please sign in to Google Play Games to " + Verb + " your progress.");
            return;
        }

        ShowOverlay(Doing + " your progress...");

        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(SaveFileName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus status, ISavedGameMetadata game) => {
                if (status != SavedGameRequestStatus.Success)
                {
                    HideOverlay();
                    ShowPopup(Doing + " failed. Please try again.");
                    return;
                }
                Then(game);
            });
    }

    // One line per key that exists: I or F, the key and its value.
    string Progress_ToString()
    {
        StringBuilder SB = new StringBuilder();
        foreach (string Key in ProgressKeys)
        {
            AddInt(SB, Key);
        }
        for (int i = 1; i <= MaxBalls; i++)
        {
            AddInt(SB, "Ball_" + i + "_Status");
        }
        for (int i = 0; i < MaxTracks; i++)
        {
            AddInt(SB, "IsPurchaseTrack_" + i);
        }

        int Levels = Mathf.Max(MaximumLevelManager.MaxTotalLevels, PlayerPrefs.GetInt("Levels_Played", 0) + 1);
        for (int i = 1; i <= Levels; i++)
        {
            AddInt(SB, "Best_Shots_" + i);
            AddInt(SB, "IsBest_FixedShots_" + i);
            AddInt(SB, "IsBest_TimeTrial_" + i);
            if (PlayerPrefs.HasKey("Best_Time_" + i))
            {
                SB.Append("F\tBest_Time_").Append(i).Append('\t')
                  .Append(PlayerPrefs.GetFloat("Best_Time_" + i).ToString("R", CultureInfo.InvariantCulture)).Append('\n');
            }
        }
        return SB.ToString();
    }

    void AddInt(StringBuilder SB, string Key)
    {
        if (PlayerPrefs.HasKey(Key))
        {
            SB.Append("I\t").Append(Key).Append('\t').Append(PlayerPrefs.GetInt(Key)).Append('\n');
        }
    }

    void Progress_FromString(string Data)
    {
        foreach (string Line in Data.Split('\n'))
        {
            string[] Parts = Line.Split('\t');
            if (Parts.Length != 3)
            {
                continue;
            }

            if (Parts[0] == "I")
            {
                int Value;
                if (int.TryParse(Parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out Value))
                {
                    PlayerPrefs.SetInt(Parts[1], Value);
                }
            }
            else if (Parts[0] == "F")
            {
                float Value;
                if (float.TryParse(Parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out Value))
                {
                    PlayerPrefs.SetFloat(Parts[1], Value);
                }
            }
        }
        PlayerPrefs.Save();
    }

    void ShowOverlay(string Message)
    {
        Show(Tex_Overlay, G_Overlay, Message);
    }

    void HideOverlay()
    {
        if (G_Overlay)
        {
            G_Overlay.SetActive(false);
        }
    }

    void ShowPopup(string Message)
    {
        Show(Tex_Popup, G_Popup, Message);
    }

    void ShowPopup_GPGS(string Message)
    {
        Show(T_Popup, PopupGPGS, Message);
    }

    // The scene's text and panel are handed in by SettingsCanvas and may be missing.
    void Show(Text T, GameObject G, string Message)
    {
        if (T)
        {
            T.text = Message;
        }
        if (G)
        {
            G.SetActive(true);
        }
    }
}
