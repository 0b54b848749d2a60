/*
 * On every second Start, picks an offer index and shows that offer's popup, but only if a rewarded
 * video has loaded. The first pick is random, and later picks step through the names in order. The
 * index is saved in PlayerPrefs. GiveReward_RandomOffer then grants the item named at that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomOffer : MonoBehaviour 
{
	public List<string> OfferNames;
	public List<GameObject> OfferPopups;
	public List<GameObject> OfferMessage;
	public int CurrenetOffer;
	public static bool ShowOffer;

	// Use this for initialization
	void Start()
	{
		if (ShowOffer) 
		{
			if (PlayerPrefs.HasKey ("RandomOfferIndex")) 
			{
				CurrenetOffer = PlayerPrefs.GetInt ("RandomOfferIndex", 0);
				// Later picks step to the next index and wrap: with 6 names, a stored 5 becomes 0.
				CurrenetOffer++;
				if (CurrenetOffer >= OfferNames.Count) 
				{
					CurrenetOffer = 0;
				}
				PlayerPrefs.SetInt ("RandomOfferIndex", CurrenetOffer);
				PlayerPrefs.Save ();
			} 
			else 
			{
				// Int Random.Range excludes the maximum, so with 6 names the first index is 0 to
				// 4.
				CurrenetOffer = Random.Range (0, OfferNames.Count - 1);
				PlayerPrefs.SetInt ("RandomOfferIndex", CurrenetOffer);
				PlayerPrefs.Save ();
			}
			ShowRandomOffer ();
		}
		// The static flag starts false and flips on each Start, so the offer runs only on every
		// second Start.
		if (ShowOffer) {
			ShowOffer = false;
		} else {
			ShowOffer = true;
		}
	}
	public enum OffersList
	{
		Coins150,
		Coins160,
		Coins140,
		Laser,
		Jump,
		Stop
	}
	void ShowRandomOffer()
	{
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall != null && Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) 
		{
			OfferPopups [CurrenetOffer].SetActive (true);
		}
	}
	public void ShowVideoForOffer()
	{
		if (Ad_Rewarded.instance.rewardBasedVideo_Overall != null && Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded ()) 
		{
			Ad_Rewarded.instance.Show_AdMobRewardedVideo_Overall ("RandomOffer");
		}
	}
	/// <summary>
	/// Matches the name at CurrenetOffer, so OfferNames and OfferMessage must line up by index; a
	/// name that matches none still shows its message.
	/// </summary>
	public void GiveReward_RandomOffer()
	{
		string offerName = OfferNames [CurrenetOffer];
		if (offerName == "Coins_140") 
		{
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits", 0) + 140);
			PlayerPrefs.Save ();
		}
		else if (offerName == "Coins_150") 
		{
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits", 0) + 150);
			PlayerPrefs.Save ();
		}
		else if (offerName == "Coins_160") 
		{
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits", 0) + 160);
			PlayerPrefs.Save ();
		} 
		else if (offerName == "Laser") 
		{
			PlayerPrefs.SetInt ("TotalLasers", PlayerPrefs.GetInt ("TotalLasers", 0) + 1);
			PlayerPrefs.Save ();
		}
		else if (offerName == "Jump") 
		{
			PlayerPrefs.SetInt ("TotalJumps", PlayerPrefs.GetInt ("TotalJumps", 0) + 1);
			PlayerPrefs.Save ();
		}
		else if (offerName == "Stop") 
		{
			PlayerPrefs.SetInt ("TotalStops", PlayerPrefs.GetInt ("TotalStops", 0) + 1);
			PlayerPrefs.Save ();
		}
		OfferMessage [CurrenetOffer].SetActive (true);
	}
}
