/*
 * Decides on start whether today's daily offer button stays visible and, while the offer runs,
 * Update refreshes an "Ends in" countdown to 23:58 once a second. Days of the month form four
 * groups, each tied to one pack and its PlayerPrefs flag. N, the day read in ChecKForOffers, is
 * reused by OnButtonClick_Offers to pick the matching panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EveryDayOffers : MonoBehaviour
{
	private int CurrentOffer;
	public Text T_Timer;
	private DateTime DT_Target;
	private DateTime DT_Current;
	private DateTime DT_Dummy;
	private int N;
	public GameObject Offer1,Offer2,Offer3,Offer4;
	public GameObject ButtonOffer;
	public Text T_Description;
	static bool isOpenedToday;
	public GameObject Popup;
	public bool isActive;

	// Use this for initialization
	void Start () 
	{
		SetTodayAsTarget ();
		DT_Current = DateTime.Now;
		ChecKForOffers ();
	}
	
	/// <summary>
	/// The button stays only in a fixed month and year, on days 11 to 30, and only while the flag
	/// for that day's pack is unset; any other case hides it. The groups step by four, so day 19
	/// falls in the first group and checks AllCountryBalls.
	/// </summary>
	void ChecKForOffers()
	{
		N = DateTime.Now.Day;
		if (DateTime.Now.Month == 1) 
		{
			if (DateTime.Now.Year == 2019) 
			{
				if (N == 11 || N == 15 || N == 19 || N == 23 || N == 27) 
				{
					if (PlayerPrefs.GetInt ("AllCountryBalls", 0) == 0) 
					{
						CheckTimerAgain ();
						isActive = true;
					} 
					else 
					{
						ButtonOffer.SetActive(false);
					}
				} 
				else if (N == 12 || N == 16 || N == 20 || N == 24 || N == 28) 
				{
					if (PlayerPrefs.GetInt ("NatureGolfBalls", 0) == 0) 
					{
						CheckTimerAgain ();
						isActive = true;
					} 
					else 
					{
						ButtonOffer.SetActive(false);
					}
				} 
				else if (N == 13 || N == 17 || N == 21 || N == 25 || N == 29) 
				{
					if (PlayerPrefs.GetInt ("AnimalGolfBalls", 0) == 0) 
					{
						CheckTimerAgain ();
						isActive = true;
					} 
					else 
					{
						ButtonOffer.SetActive(false);
					}
				} 
				else if (N == 14 || N == 18 || N == 22 || N == 26 || N == 30) 
				{
					if (PlayerPrefs.GetInt ("AllCountryFlags", 0) == 0) 
					{
						CheckTimerAgain ();
						isActive = true;
					} 
					else 
					{
						ButtonOffer.SetActive(false);
					}
				}
				else 
				{
					ButtonOffer.SetActive(false);
				}
			}
			else 
			{
				ButtonOffer.SetActive(false);
			}
		}
		else 
		{
				ButtonOffer.SetActive(false);
		}
	}
	/// <summary>
	/// Seconds until the next refresh; starting at 0 makes the first active frame refresh at once.
	/// </summary>
	float temp;
	// Update is called once per frame
	void Update () 
	{
		if (isActive) 
		{
			if (temp <= 0) 
			{
				temp = 1;
				CheckTimerAgain ();
			}
			temp -= Time.deltaTime;
		}
	}
	/// <summary>
	/// Adds to DT_Target, so it must hold the default DateTime (day 1, month 1, year 1) first. For
	/// day 15 the 14 added days reach the 15th, then months, years, 23 hours and 58 minutes are
	/// added.
	/// </summary>
	void SetTodayAsTarget()
	{
		DT_Target=	DT_Target.AddDays ((DateTime.Now.Day - 1));
		DT_Target=	DT_Target.AddMonths ((DateTime.Now.Month - 1));
		DT_Target=	DT_Target.AddYears ((DateTime.Now.Year - 1));

		DT_Target=	DT_Target.AddHours (23);
		DT_Target=	DT_Target.AddMinutes (58);
	}

	/// <summary>
	/// Once the target has passed, DT_Target is reset to DT_Dummy, which is never assigned and
	/// keeps the default value, because SetTodayAsTarget would otherwise add onto the old target.
	/// </summary>
	void CheckTimerAgain()
	{
		DT_Current = DateTime.Now;
		if ((DT_Target - DT_Current).TotalSeconds > 0) 
		{
			T_Timer.text="Ends in "+SimplifyNumber.Simplify((DT_Target-DT_Current).Hours)+" : "+SimplifyNumber.Simplify((DT_Target-DT_Current).Minutes)+" : "+SimplifyNumber.Simplify((DT_Target-DT_Current).Seconds);
		} 
		else 
		{
			DT_Target = DT_Dummy;
			SetTodayAsTarget ();
		}
	}
	/// <summary>
	/// Hides all four panels first so only day N's panel shows; a day outside the four groups opens
	/// the popup with no panel and leaves the description unchanged.
	/// </summary>
	public void OnButtonClick_Offers()
	{
		Offer1.SetActive (false);
		Offer2.SetActive (false);
		Offer3.SetActive (false);
		Offer4.SetActive (false);

		Popup.SetActive (true);

		if (N == 11 || N == 15 || N == 19 || N == 23 || N == 27) 
		{
			Offer1.SetActive (true);
			T_Description.text="Get 1000 extra coins on purchasing Country Golf Balls";
		} 
		else if (N == 12 || N == 16 || N == 20 || N == 24 || N == 28) 
		{
			Offer2.SetActive (true);
			T_Description.text="Get 1000 extra coins on purchasing Nature Golf Balls";
		} 
		else if (N == 13 || N == 17 || N == 21 || N == 25 || N == 29) 
		{
			Offer3.SetActive (true);
			T_Description.text="Get 1000 extra coins on purchasing Animal Golf Balls";
		} 
		else if (N == 14 || N == 18 || N == 22 || N == 26 || N == 30) 
		{
			Offer4.SetActive (true);
			T_Description.text="Get 1000 extra coins on purchasing Country Flags";
		}
	}
	/// <summary>
	/// Sets the static defaults StoreManager reads, then loads level 2; the next three buttons
	/// differ only in the category they set.
	/// </summary>
	public void OnButtonClick_Country()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Country;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.1f, false, false);
	}
	public void OnButtonClick_Animals()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Animals;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.1f, false, false);
	}
	public void OnButtonClick_Nature()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Nature;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.1f, false, false);
	}
	public void OnButtonClick_Flags()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.Flags;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Flags;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.1f, false, false);
	}
}
