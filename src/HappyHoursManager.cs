/*
 * Switches between two sections of a panel and shows an offer button with a countdown. The button
 * stays only when the current year equals one fixed year. While the deadline lies ahead, a days,
 * hours, minutes and seconds timer refreshes every second.
 */
using UnityEngine;
using System;

public class HappyHoursManager : MonoBehaviour 
{
	public GameObject Section1;
	public GameObject Section2;

	int CurrentSectioin;
	public GameObject ButtonOffer;
	DateTime DT_Current;
	public UnityEngine.UI.Text T_Timer;
	DateTime DT_Target;

	// Use this for initialization
	void Start () 
	{
		// Starting at 2 makes the first OnChangeSection call show section 1.
		CurrentSectioin = 2;
		OnChangeSection ();

		// Adds to the default DateTime to build one fixed deadline at 23:58.
		DT_Target=	DT_Target.AddDays (30);
		DT_Target=	DT_Target.AddMonths (11);
		DT_Target=	DT_Target.AddYears (2017);

		DT_Target=	DT_Target.AddHours (23);
		DT_Target=	DT_Target.AddMinutes (58);

		ButtonOffer.SetActive (true);

		DT_Current = DateTime.Now;
		if (DT_Current.Year == 2018) 
		{
			ButtonOffer.SetActive (true);
			CheckTimerAgain ();
		}
		else
			ButtonOffer.SetActive (false);
	}
	public void OnChangeSection()
	{
		if(CurrentSectioin==1)
		{
			CurrentSectioin=2;
			Section1.SetActive (false);
			Section2.SetActive (true);

		}
		else
		{
			CurrentSectioin=1;
			Section1.SetActive (true);
			Section2.SetActive (false);
		}
	}
	/// <summary>
	/// Reschedules itself with Invoke every second until the deadline passes, then hides the
	/// button.
	/// </summary>
	void CheckTimerAgain()
	{
		DT_Current = DateTime.Now;
		if ((DT_Target - DT_Current).TotalSeconds > 0) 
		{
			T_Timer.text="Ends In "+SimplifyNumber.Simplify((DT_Target-DT_Current).Days)+" : "+SimplifyNumber.Simplify((DT_Target-DT_Current).Hours)+" : "+SimplifyNumber.Simplify((DT_Target-DT_Current).Minutes)+" : "+SimplifyNumber.Simplify((DT_Target-DT_Current).Seconds);
			Invoke ("CheckTimerAgain", 1);
		} 
		else 
		{
			ButtonOffer.SetActive (false);
		}
	}
}
