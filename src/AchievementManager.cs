/*
 * Reports game milestones to the platform's social service so that achievements unlock there. Each
 * public method first checks that the local user is authenticated and does nothing otherwise. It
 * then either reports 100 percent progress on one or more achievement IDs, or uses the Google Play
 * Games plugin to add one step to incremental achievements. The IDs are public string fields,
 * which Unity serializes and lets be set in the Inspector, and callers supply the counts or decide
 * when an event happened. No call order is needed between methods, and the success callbacks are
 * empty, so a failed report is neither retried nor noticed here.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
public class AchievementManager : MonoBehaviour
{
	// Arcade IDs
	public string ID_ArcadeWin_1st;
	/// <summary>
	/// Each ID field holds an achievement identifier string that is passed straight to the service;
	/// no method here checks it for being empty or unknown.
	/// </summary>
	public string ID_ArcadeWin_10;
	public string ID_ArcadeWin_25;
	public string ID_ArcadeWin_50;
	public string ID_ArcadeWin_75;
	public string ID_ArcadeWin_100;
	public string ID_ArcadeWin_125;
	public string ID_ArcadeWin_150;
	public string ID_ArcadeWin_200;
	public string ID_ArcadeInARow_4;
	public string ID_ArcadeInARow_10;
	public string ID_ArcadeInARow_15;
	public string ID_ArcadeInARow_20;
	public string ID_ArcadeInARow_25;
	public string ID_ArcadeInARow_30;
	public string ID_DailyRewards;
	public string ID_BallSkin_1st;
	public string ID_BallSkin_All;
	public string ID_TrackSkin_1st;
	public string ID_TrackSkin_All;
	public string ID_PowerUpBuy_1st;
	public string ID_PowerUpBuy_5;
	public string ID_PowerUpBuy_10;
	public string ID_PowerUpUse_1st;
	public string ID_PowerUpUse_5;
	public string ID_PowerUpUse_10;
	public string ID_ArcadeFail_1st;
	public string ID_ArcadeFailRow_3;
	public string ID_BallFall_1st;
	public string ID_BallFall_50;
	public string ID_BallFall_200;

	//// Multiplayer IDs
	public string ID_MultiplayerAttempts_1st;
	public string ID_MultiplayerAttempts_5;
	public string ID_MultiplayerAttempts_10;
	public string ID_MultiplayerAttempts_20;

	public string ID_MultiplayerWin_1st;
	public string ID_MultiplayerWin_5;
	public string ID_MultiplayerWin_15;
	public string ID_MultiplayerWin_25;
	public string ID_MultiplayerWin_50;
	public string ID_MultiplayerWin_75;
	public string ID_MultiplayerWin_100;
	public string ID_MultiplayerWin_150;
	public string ID_MultiplayerWin_200;
	public string ID_MultiplayerWin_300;
	public string ID_MultiplayerWin_500;

	public string ID_MultiplayerInRow_5;
	public string ID_MultiplayerInRow_10;
	public string ID_MultiplayerInRow_15;
	public string ID_MultiplayerInRow_20;
	public string ID_MultiplayerInRow_25;
	public string ID_MultiplayerInRow_30;

	public string ID_FirstOpen_Game;
	public string ID_RewardVodep_3;
	public string ID_RewardVodep_25;
	public string ID_FirstOpen_Store;

	// Arcade Counters
	public int CounterArcadeWin;
	public int CounterArcadeFail;
	// Multiplayer Counters
	public int CounterMultiplayerWin;


	// Submit Progress
	// Arcade Mode Achievements
	public void SubmitAchievement_ArcadeWin_Progress()
	{
		// Every method starts with this guard: without a signed-in user nothing is sent, and the
		// event is not queued for a later attempt.
		if (Social.localUser.authenticated)
		{
			// The thresholds are separate if statements, not else-if, so one call reports every
			// tier already reached. For example, a stored Levels_Played of 60 reports the 1st, 10,
			// 25 and 50 tiers. The default of 1 means the first tier is still reported when no
			// value has been saved yet.
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 1) {
				// A progress of 100.0f reports the achievement as complete, which unlocks it in a
				// single report.
				Social.ReportProgress (ID_ArcadeWin_1st, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 10) {
				Social.ReportProgress (ID_ArcadeWin_10, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 25) {
				Social.ReportProgress (ID_ArcadeWin_25, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 50) {
				Social.ReportProgress (ID_ArcadeWin_50, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 75) {
				Social.ReportProgress (ID_ArcadeWin_75, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 100) {
				Social.ReportProgress (ID_ArcadeWin_100, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 125) {
				Social.ReportProgress (ID_ArcadeWin_125, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 150) {
				Social.ReportProgress (ID_ArcadeWin_150, 100.0f, (bool success) => {});
			}
			if (PlayerPrefs.GetInt ("Levels_Played", 1) >= 200) {
				Social.ReportProgress (ID_ArcadeWin_200, 100.0f, (bool success) => {});
			}
		}


	}
	/// <summary>
	/// RowCount is the current streak supplied by the caller; this class keeps no streak state of
	/// its own. A streak of 12 reports the 4 and 10 tiers, and anything below 4, including zero or
	/// negative values, reports nothing.
	/// </summary>
	public void SubmitAchievement_ArcadeInARow(int RowCount)
	{
		if (Social.localUser.authenticated)
		{
			if (RowCount >= 4) {
				Social.ReportProgress (ID_ArcadeInARow_4, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 10) {
				Social.ReportProgress (ID_ArcadeInARow_10, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 15) {
				Social.ReportProgress (ID_ArcadeInARow_15, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 20) {
				Social.ReportProgress (ID_ArcadeInARow_20, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 25) {
				Social.ReportProgress (ID_ArcadeInARow_25, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 30) {
				Social.ReportProgress (ID_ArcadeInARow_30, 100.0f, (bool success) => {
				});
			}
		}
	}
	/// <summary>
	/// There is only one tier: rDays of 5 or more unlocks the daily reward achievement, and 4 or
	/// fewer does nothing.
	/// </summary>
	public void SubmitAchievement_DailyReward(int rDays)
	{
		if (Social.localUser.authenticated)
		{
			if (rDays >= 5) {
				Social.ReportProgress (ID_DailyRewards, 100.0f, (bool success) => {
				});
			}
		}
	}
	/// <summary>
	/// The caller decides when a first or complete skin purchase has happened; this method and the
	/// three after it unlock unconditionally once the user is signed in.
	/// </summary>
	public void SubmitAchievement_BallSkinPurchase_First()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_BallSkin_1st, 100.0f, (bool success) => {
			});
		}
	}
	public void SubmitAchievement_BallSkinPurchase_All()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_BallSkin_All, 100.0f, (bool success) => {
			});
		}
	}
	public void SubmitAchievement_TrackSkinPurchase_First()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_TrackSkin_1st, 100.0f, (bool success) => {
			});
		}
	}
	public void SubmitAchievement_TrackSkinPurchase_All()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_TrackSkin_All, 100.0f, (bool success) => {
			});
		}
	}
	/// <summary>
	/// Mixes the two reporting styles: the first-purchase achievement is unlocked outright, while
	/// the 5 and 10 tiers each gain one step per call. Call it once per purchase so that the step
	/// counts match real purchases.
	/// </summary>
	public void SubmitAchievement_PowerUpPurchase_Incremental()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_PowerUpBuy_1st, 100.0f, (bool success) => {
			});
			// Adds one step to an incremental achievement; how many steps unlock it is set in the
			// achievement's definition on the service, not in this code.
			PlayGamesPlatform.Instance.IncrementAchievement (ID_PowerUpBuy_5, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_PowerUpBuy_10, 1, (bool success) => {
			});
		} 
	}
	public void SubmitAchievement_PowerUpUse_Incremental()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_PowerUpUse_1st, 100.0f, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_PowerUpUse_5, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_PowerUpUse_10, 1, (bool success) => {
			});
		}
	}
	/// <summary>
	/// A RowCount of 1 or 2 unlocks only the first-failure achievement, and 3 or more also unlocks
	/// the three-in-a-row one. Zero or less reports nothing.
	/// </summary>
	public void SubmitAchievement_ArcadeFail_Row(int RowCount)
	{
		if (Social.localUser.authenticated)
		{
			if (RowCount >= 1) {
				Social.ReportProgress (ID_ArcadeFail_1st, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 3) {
				Social.ReportProgress (ID_ArcadeFailRow_3, 100.0f, (bool success) => {
				});
			}
		}
	}
	/// <summary>
	/// Meant to be called once per ball fall: the first call unlocks the first-fall achievement,
	/// and each call adds one step to both the 50 and 200 tiers.
	/// </summary>
	public void SubmitAchievement_BallFall_Incremental()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_BallFall_1st, 100.0f, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_BallFall_50, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_BallFall_200, 1, (bool success) => {
			});
		}
	}

	// Multiplayer Mode Achievements
	public void SubmitAchievement_MultiplayerAttempts_Incremental()
	{
		// Each attempt unlocks the first-attempt achievement and adds one step to each of the 5,
		// 10 and 20 tiers.
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_MultiplayerAttempts_1st, 100.0f, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerAttempts_5, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerAttempts_10, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerAttempts_20, 1, (bool success) => {
			});
		}	
	}
	/// <summary>
	/// Ten incremental tiers advance together by one step per win, so a single call sends eleven
	/// requests, counting the first-win unlock.
	/// </summary>
	public void SubmitAchievement_MultiplayerWin_Incremental()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_MultiplayerWin_1st, 100.0f, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_5, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_15, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_25, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_50, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_75, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_100, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_150, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_200, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_300, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_MultiplayerWin_500, 1, (bool success) => {
			});
		}
	}
	/// <summary>
	/// Follows the same tier pattern as the arcade streak but starts at 5: a RowCount of 17 reports
	/// the 5, 10 and 15 tiers.
	/// </summary>
	public void SubmitAchievement_MultiplayerWinInARows(int RowCount)
	{
		if (Social.localUser.authenticated)
		{
			if (RowCount >= 5) {
				Social.ReportProgress (ID_MultiplayerInRow_5, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 10) {
				Social.ReportProgress (ID_MultiplayerInRow_10, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 15) {
				Social.ReportProgress (ID_MultiplayerInRow_15, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 20) {
				Social.ReportProgress (ID_MultiplayerInRow_20, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 25) {
				Social.ReportProgress (ID_MultiplayerInRow_25, 100.0f, (bool success) => {
				});
			}
			if (RowCount >= 30) {
				Social.ReportProgress (ID_MultiplayerInRow_30, 100.0f, (bool success) => {
				});
			}
		}
	}
	// Misc
	public void SubmitAchievement_FirstOpen_Game()
	{
		// The first-open achievements are sent on every call; nothing here records that they were
		// already reported.
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_FirstOpen_Game, 100.0f, (bool success) => {
			});
		}
	}
	public void SubmitAchievement_FirstOpen_Store()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress (ID_FirstOpen_Store, 100.0f, (bool success) => {
			});
		}
	}
	public void SubmitAchievement_RewardVideos_Incremental()
	{
		if (Social.localUser.authenticated)
		{
			// Reward videos have only incremental tiers, so the first call unlocks nothing by
			// itself; each call adds one step to both the 3 and 25 tiers.
			PlayGamesPlatform.Instance.IncrementAchievement (ID_RewardVodep_3, 1, (bool success) => {
			});
			PlayGamesPlatform.Instance.IncrementAchievement (ID_RewardVodep_25, 1, (bool success) => {
			});
		}
	}
}
