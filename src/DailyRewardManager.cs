/*
 * Runs a daily login reward whose tiles are shown in blocks of five. Awake reads today's date,
 * plus the date and count of the last collection, from PlayerPrefs, then numbers and prices the
 * tiles. Start calls CompareDates, which styles each tile and shows the collect panel when a
 * reward is due. CollectDailyReward adds the coins, once or twice over, plus a laser for a
 * fifth-day tile, stores today's date and the new count, and restyles the claimed tile.
 * CheckFurther opens the popup by itself at most once per run.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DailyRewardManager : MonoBehaviour {

	public 	int TodayDay;
	public 	int TodayMonth;
	public 	int TodayYear;

	public 	int RewardDay;
	public 	int RewardMonth;
	public 	int RewardYear;
	public 	int CollectedRewards;

	public 	GameObject 				DailyRewardPoup;
	public 	List<DailyRewardButton> RewardButtons;
	public 	int 					RewardToGive;

	public 	bool isDoubled;

	/// <summary>
	/// Static, so it stays set across scene loads and instances for the rest of the run, keeping
	/// the automatic popup to one showing.
	/// </summary>
	public 	static 	bool isRequested;
	public 	GameObject UpdatePopup;

	public	Color ColTextActive;
	public	Color ColTextInactive;
	public	Color ColTBGActive;
	public	Color ColTBGInActive;
	public	Color ColTBGCurrent;

	public	Sprite SCoinActive;
	public	Sprite SCoinInActive;
	public	Sprite SActive;
	public	Sprite SInActive;

	int RewardCollectDay;
	public Transform ParticlePos;

	public bool isLaserReward;

	public AchievementHolder AH;
	public CoinAnimation CA;

	public GameObject CollectPanel;
	public ShineScript SS;
	public GameObject ButtonBack;

	void Awake()
	{
		DailyRewardPoup.SetActive (false);
		TodayDay = DateTime.Today.Day;
		TodayMonth = DateTime.Today.Month;
		TodayYear = DateTime.Today.Year;

		RewardDay = PlayerPrefs.GetInt ("RewardDay", 1);
		RewardMonth = PlayerPrefs.GetInt ("RewardMonth", 1);
		RewardYear = PlayerPrefs.GetInt ("RewardYear", 2017);
		CollectedRewards = PlayerPrefs.GetInt ("CollectedRewards", 0);

		int firstDayValue = 0;
		// Start of the current block of five, for example 7 collected rewards give (7 / 5) * 5 + 1
		// = 6, so the tiles read days 6 to 10.
		firstDayValue = (CollectedRewards / 5) * 5 + 1;

		for(int i = 0; i<RewardButtons.Count;i++ )
		{
			RewardButtons [i].DayValue = firstDayValue + i;
			RewardButtons [i].T_Day.text = DynamicTranslation.TranslateTextOnIndex (12) + "  "+RewardButtons[i].DayValue.ToString();

			// Days 1 to 4 pay 50, 100, 150 and 200; later tiles pay 200 when marked is5thDay and
			// 300 otherwise.
			if (RewardButtons [i].DayValue <= 4)
			{
				if (RewardButtons [i].DayValue == 1) 
				{
					RewardButtons [i].RewardValue = 50;
					RewardButtons [i].TReward.text = "50";
				}
				else if (RewardButtons [i].DayValue == 2) 
				{
					RewardButtons [i].RewardValue = 100;
					RewardButtons [i].TReward.text = "100";
				}
				else if (RewardButtons [i].DayValue == 3) 
				{
					RewardButtons [i].RewardValue = 150;
					RewardButtons [i].TReward.text = "150";
				}
				else if (RewardButtons [i].DayValue == 4) 
				{
					RewardButtons [i].RewardValue = 200;
					RewardButtons [i].TReward.text = "200";
				}
			} 
			else
			{
				if (RewardButtons [i].is5thDay) 
				{
					RewardButtons [i].RewardValue = 200;
					RewardButtons [i].TReward.text = "200";
				} 
				else
				{
					RewardButtons [i].RewardValue = 300;
					RewardButtons [i].TReward.text = "300";
				}
			}
		}
	}

	void Start()
	{
		CompareDates ();
	}

	public void ShowPopup()
	{
		DailyRewardPoup.SetActive (true);
	}

	/// <summary>
	/// Opens the popup by itself once a run, when a reward is due by the test CompareDates makes.
	/// </summary>
	public void CheckFurther()
	{
		if (!isRequested && (TodayYear > RewardYear || TodayMonth > RewardMonth || TodayDay > RewardDay))
		{
			isRequested = true;
			ShowPopup ();
		}
	}

	public void OnUpdaetPopup_OK()
	{
		UpdatePopup.SetActive (false);
		// Parsed with the invariant culture, so the version string is read with a dot as decimal
		// separator whatever the device locale.
		PlayerPrefs.SetFloat ("CurrentVersion", float.Parse(Application.version, CultureInfo.InvariantCulture));
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// A reward is due when today's year, month or day is greater than the stored one, each part
	/// compared on its own.
	/// </summary>
	void CompareDates()
	{
		UpdateDailyRewardPopup ();

		if (TodayYear > RewardYear) 
		{
			CollectPanel.SetActive(true);
			ButtonBack.SetActive(false);
			SS.enabled = true; 
		} 
		else if(TodayMonth > RewardMonth) 
		{
			CollectPanel.SetActive(true);
			ButtonBack.SetActive(false);
			SS.enabled = true;
		}
		else if (TodayDay > RewardDay)
		{
			CollectPanel.SetActive(true);
			ButtonBack.SetActive(false);
			SS.enabled = true;
		}
		else
		{
			CollectPanel.SetActive(false);
			ButtonBack.SetActive(true);
			SS.enabled = false;

			// Nothing is due today, so the button for the next day is drawn as locked.
			for(int i = 0 ; i < RewardButtons.Count ; i ++)
			{
				if(RewardButtons[i].DayValue == (CollectedRewards + 1))
				{
					RewardButtons[i].NextReward();
				}
			}
		}
	}

	void UpdateDailyRewardPopup()
	{
		for(int i = 0 ; i < RewardButtons.Count ; i ++)
		{
			// Tiles up to the collected count look collected, the next one is current and sets the
			// amount to give, and later ones look locked; for example, with 2 collected, day 3 is
			// current.
			if (RewardButtons [i].DayValue <= CollectedRewards) 
			{
				RewardButtons [i].CollectedReward ();
			} 
			else if (RewardButtons [i].DayValue == (CollectedRewards + 1)) 
			{
				RewardButtons [i].CurrentReward ();
				RewardToGive = RewardButtons [i].RewardValue;
				RewardCollectDay = RewardButtons [i].DayValue;

				if (RewardButtons [i].is5thDay) 
				{
					isLaserReward = true;				
				}
			} 
			else if(RewardButtons [i].DayValue > (CollectedRewards + 1))
			{
				RewardButtons [i].NextReward ();
			}
		}
		// Invoked by method name after one second, so Track_Coins must keep this exact name.
		this.Invoke ("Track_Coins", 1.0f);
	}

	void Track_Coins()
	{
		// Logs the balance in buckets a thousand wide, for example 2500 credits give "2k_3k".
		int tempCount = PlayerPrefs.GetInt ("Credits", 0)/1000;
		AnalyticsManager.LogEvent_GA ("Total_Coins",tempCount.ToString()+"k_"+(tempCount+1).ToString()+"k",PlayerPrefs.GetInt ("Credits", 0).ToString());
	}

	public void CollectDailyReward(bool FromDoubled)
	{
		// Stores today's date as the last collection, so CompareDates finds nothing due until the
		// date moves on.
		CollectedRewards += 1;
		PlayerPrefs.SetInt ("CollectedRewards", CollectedRewards);
		PlayerPrefs.SetInt ("RewardDay", TodayDay);
		PlayerPrefs.SetInt ("RewardMonth", TodayMonth);
		PlayerPrefs.SetInt ("RewardYear", TodayYear);

		AH.AM.SubmitAchievement_DailyReward (CollectedRewards);

		DailyRewardPoup.SetActive (false);

		if (isLaserReward) 
		{
			int tempLasers = PlayerPrefs.GetInt ("TotalLasers");
			tempLasers += 1;
			PlayerPrefs.SetInt ("TotalLasers",tempLasers);
			PlayerPrefs.Save ();
		}

		if (FromDoubled) 
		{
			// The doubled path adds twice RewardToGive, for example 150 becomes 300 credits.
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits", 0) + (RewardToGive*2));
			PlayerPrefs.Save ();
			if (CA != null) 
			{
				CA.StartAnimationNow (true, RewardToGive);
			}
			AnalyticsManager.LogEvent_GA ("DailyRewards", "Doubled","Day_"+SimplifyNumber.Simplify(CollectedRewards));

		} 
		else 
		{
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits", 0) + RewardToGive);
			PlayerPrefs.Save ();
			AnalyticsManager.LogEvent_GA ("DailyRewards", "Collected","Day_"+SimplifyNumber.Simplify(CollectedRewards));
		}

		GameObject tempObj = Instantiate(Resources.Load("BestRecord") as GameObject);
		tempObj.transform.position = ParticlePos.position;

		for(int i = 0 ; i < RewardButtons.Count ; i ++)
		{
			// CollectedRewards has already been raised here, so this finds the button just claimed.
			if(RewardButtons[i].DayValue == CollectedRewards)
			{
				RewardButtons[i].CollectedReward();
			}
		}

		this.SS.enabled = false;
		CollectPanel.SetActive(false);
		ButtonBack.SetActive(true);
	}

	/// <summary>
	/// Claims the due reward with double coins.
	/// </summary>
	public void OnRewardDoubled()
	{
		CollectDailyReward (true);
	}

	public void BannerAfterDoubleReward()
	{
	}
}
