using UnityEngine;

/// <summary>
/// The menu scene's choices: mode, level, bonus level and online match. Each writes the keys the
/// gameplay reads ("GameType", "GameMode", "Selected_Level") before the scene is left.
/// </summary>
public class Main_Menu_UI : MonoBehaviour
{
    public static bool isBonusLevel;
    public static bool NextMatchRequested;

    public GameObject Panel_MainMenu;
    public GameObject Panel_LevelSelection;
    public BonusTimer BT;

    void Start()
    {
        // Level_Request is set by the store's Play button; it is cleared so only that visit opens
        // level selection at once.
        if (StoreManager.Level_Request)
        {
            StoreManager.Level_Request = false;
            OpenLevelSelection();
        }

        if (NextMatchRequested)
        {
            NextMatchRequested = false;
            // Deferred so PhotonMultiplayerManager's own Start has set up its screens first.
            Invoke("OnClick_Multiplayer", 0.1f);
        }
    }

    void OpenLevelSelection()
    {
        Panel_MainMenu.SetActive(false);
        Panel_LevelSelection.SetActive(true);
    }

    /// <summary>
    /// Mode 0 is fixed shots and 1 is time trial.
    /// </summary>
    public void OnClick_GameMode(int Mode)
    {
        PlayerPrefs.SetInt("GameMode", Mode);
        PlayerPrefs.SetInt("GameType", 0);
        PlayerPrefs.Save();

        OpenLevelSelection();
    }

    /// <summary>
    /// Levels up to one past "Levels_Played" are open; a locked level does nothing.
    /// </summary>
    public void OnClick_Level(int Level)
    {
        if (Level > PlayerPrefs.GetInt("Levels_Played", 0) + 1)
        {
            return;
        }

        isBonusLevel = false;
        PlayerPrefs.SetInt("Selected_Level", Level);
        PlayerPrefs.SetInt("GameType", 0);
        PlayerPrefs.Save();

        Load_GamePlay();
    }

    /// <summary>
    /// The bonus level is played with shots, since its pickups add shots. While its timer says it
    /// is locked or cooling down, the button does nothing.
    /// </summary>
    public void OnClick_BonusLevel()
    {
        if (BT && !BT.IsBonusActive)
        {
            return;
        }

        isBonusLevel = true;
        PlayerPrefs.SetInt("GameType", 0);
        PlayerPrefs.SetInt("GameMode", 0);
        PlayerPrefs.Save();

        if (BT)
        {
            BT.SetTimerForNextBonus();
        }

        Load_GamePlay();
    }

    public void OnClick_Multiplayer()
    {
        isBonusLevel = false;
        PlayerPrefs.SetInt("GameType", 1);
        PlayerPrefs.Save();

        FindObjectOfType<PhotonMultiplayerManager>().Function_JoinOrCreateRoomAdvance();
    }

    /// <summary>
    /// Called by VideoAd_For_LevelSkip_LevelSelection once its video has been watched.
    /// </summary>
    public void OnLevelUnlocked_ByVideo()
    {
        PlayerPrefs.SetInt("Levels_Played", PlayerPrefs.GetInt("Levels_Played", 0) + 1);
        PlayerPrefs.Save();
    }

    void Load_GamePlay()
    {
        Time.timeScale = 1;
        // As in UI_Manager, a level scene is loaded by its build index minus one: the
        // single-player level scene is 3.
        FindObjectOfType<Loading_Manager>().Load_Level(2, 0.5f, true, true);
    }
}
