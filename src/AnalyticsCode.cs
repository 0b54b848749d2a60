/*
 * Reports the current screen name to analytics once, at scene start. In Auto mode it logs the
 * Inspector-set ManualName as is. In Manual mode it builds the name from saved preferences: a
 * bonus-level name, or a name from the game type, level number and game mode, falling back to a
 * splash-screen name when the level number is out of range.
 */
using UnityEngine;

public class AnalyticsCode : MonoBehaviour
{
    public enum Scene_Type: int
    {
        Auto = 0,
        Manual = 1
    }

    public Scene_Type SceneType;

    public int LevelNumber;

    public int MaxLevels;

    public string ManualName;

    void Start()
    {
        // MaxTotalLevels is read once at start-up.
        MaxLevels = MaximumLevelManager.MaxTotalLevels;
        LevelNumber = PlayerPrefs.GetInt("Selected_Level", 1);

        if (SceneType == Scene_Type.Manual)
        {
            if (Main_Menu_UI.isBonusLevel)
            {
                AnalyticsManager.LogScreen_GA("Bonus_Level");
            }
            else
            {
                if (PlayerPrefs.GetInt("GameType", 0) == 0)
                {
                    if (LevelNumber > 0 && LevelNumber <= MaxLevels)
                    {
                        // A GameMode of 0 is logged as fixed shots; any other value is logged as
                        // time trial.
                        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
                        {
                            AnalyticsManager.LogScreen_GA("FixedShots_Level_" + SimplifyNumber.Simplify(LevelNumber));
                        }
                        else
                        {
                            AnalyticsManager.LogScreen_GA("TimeTrial_Level_" + SimplifyNumber.Simplify(LevelNumber));
                        }
                    }
                    else
                    {
                        AnalyticsManager.LogScreen_GA("SplashScreen_1");
                    }
                }
                else
                {
                    if (LevelNumber <= PhotonMultiplayerManager.MultiplayerMaxLevels && LevelNumber >= PhotonMultiplayerManager.MultiplayerMinLevels)
                    {
                        // Multiplayer level numbers are stored offset by 10, so a saved level of
                        // 11 is logged with Simplify(1).
                        AnalyticsManager.LogScreen_GA("MultiPlayer_Level_" + SimplifyNumber.Simplify(LevelNumber - 10));
                    }
                    else
                    {
                        AnalyticsManager.LogScreen_GA("SplashScreen_2");
                    }
                }
            }
        }
        else
        {
            AnalyticsManager.LogScreen_GA(ManualName);
        }
    }
}
