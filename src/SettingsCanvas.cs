/*
 * Drives a settings panel backed by a GPGS_Manager found in the scene. Start hides the panel and
 * gives the manager this canvas's overlay, popup and login-button references. The login,
 * achievements, save and load handlers pass their work to the manager. Each time the panel opens,
 * UpdateProfileSection reads the login flag from PlayerPrefs and shows either the login button or
 * the save, load, achievements and leaderboard buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsCanvas : MonoBehaviour
{
    public GameObject CanvasSettings;
    public GameObject ButtonLogin , ButtonAchievements, ButtonLeaderboard,ButtonSave, ButtonLoad;
    public Image Im_Player;
    public Text T_Name;
    public Sprite DefaultSprite;
    public GPGS_Manager GM;
    public GameObject PopupGPGS;
    public Text T_Popup;

    public Text Tex_Overlay;
    public GameObject G_Overlay;
    public Text Tex_Popup;
    public GameObject G_Popup;


    // Use this for initialization
    void Start()
    {
        GM = FindObjectOfType<GPGS_Manager>();


        CanvasSettings.SetActive(false);

        if (GM)
        {
            GM.Tex_Overlay = Tex_Overlay;
            GM.G_Overlay = G_Overlay;
            GM.Tex_Popup = Tex_Popup;
            GM.G_Popup = G_Popup;
            GM.PopupGPGS = PopupGPGS;
            GM.T_Popup = T_Popup;
            GM.ButtonLogin = ButtonLogin;

        }
        else
        {
            GM = FindObjectOfType<GPGS_Manager>();

            GM.Tex_Overlay = Tex_Overlay;
            GM.G_Overlay = G_Overlay;
            GM.Tex_Popup = Tex_Popup;
            GM.G_Popup = G_Popup;
            GM.PopupGPGS = PopupGPGS;
            GM.T_Popup = T_Popup;
            GM.ButtonLogin = ButtonLogin;

        }
    }

    public void OpenSettings()
    {
        CanvasSettings.SetActive(true);
        // Refreshing on every open keeps the buttons in step with the current login flag.
        UpdateProfileSection();
    }

    public void CloseSettings()
    {
        CanvasSettings.SetActive(false);
    }

    void Update()
    {
        // Escape key-up closes the panel, and on Android the back button also counts as Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
            CloseSettings();
    }

    public void UpdateProfileSection()
    {
        T_Name.text = GM.PlayerName;

        // A missing key counts as 0, so the player counts as logged out until the flag is set to
        // 1.
        if (PlayerPrefs.GetInt("IsLoggedIn",0) == 1)
        {
            ButtonLogin.SetActive(false);

            ButtonSave.SetActive(true);
            ButtonLoad.SetActive(true);

            ButtonAchievements.SetActive(true);
            ButtonLeaderboard.SetActive(true);
        }
        else
        {
            ButtonLogin.SetActive(true);

            ButtonSave.SetActive(false);
            ButtonLoad.SetActive(false);

            ButtonAchievements.SetActive(false);
            ButtonLeaderboard.SetActive(false);
        }

    }

    public void OnLoginClick()
    {
        // The login button is hidden before the manual login call, so it cannot be pressed again
        // while that call runs.
        ButtonLogin.SetActive(false);
        GM.LoginManually();
    }

    public void OnAchievementsClick()
    {
        GM.ShowAchievements();
    }

    public void OnLeaderboardClick()
    {

    }

    public void Save_Profile()
    {
        GM.AutoSave_Data();
    }

    public void Load_Profile()
    {
        GM.LoadGameNow();
    }
    public void ManageSaves()
    {
    }

}
