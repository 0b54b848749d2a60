/*
 * Rotates a panel through a list of purchasable offers, showing one at a time. When the panel is
 * enabled it reads each offer's purchase flag from PlayerPrefs and advances from the saved index
 * to the next offer that is neither bought nor inactive; if no such offer exists, it hides itself.
 * The buy buttons record a choice and test the connection with a web request. CheckInternet then
 * calls the matching Unity_IAP purchase or shows a no-connection popup. Start registers this
 * instance with Unity_IAP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RandomOffers : MonoBehaviour 
{
	[System.Serializable]
	public class OfferDetails
	{
		public GameObject OfferObj;
		public bool isPurchased;
		public bool isActive;
		public string PlayerPrefsString;
		public UnityEngine.UI.Text T_Cost;
	}
	public OfferDetails[] Offers;
	public int CurrentOffer;
	bool isAllPurchased;
	int TotalTraverse;
	public GameObject Overlay;
	public GameObject PopupNoConnection;

	public enum Selected_Offer
	{
		RemoveAds,
		AnimalBalls,
		NatureBalls,
		ChristmasBalls,
		HalloweenBalls,
		CoinsPackage3,
		CoinsPackagePanel
	}
	public Selected_Offer SelectedOffer;

	// Use this for initialization
	void Start () 
	{
		Unity_IAP.RO = this;
	}
	void OnEnable () 
	{
		// A missing key gives -1, so the first increment in ShowOffer selects index 0.
		CurrentOffer = PlayerPrefs.GetInt ("CurrentOfferNew", -1);
		UpdateOfferUI ();
	}
	void UpdateOfferUI()
	{
		if (CheckAll ()) 
		{
			this.gameObject.SetActive (false);
		} 
		else 
		{
			ChecKNextOffer ();
		}
	}
	/// <summary>
	/// Sets each offer's isPurchased from its PlayerPrefs key, where any nonzero value means
	/// bought, and returns true only when every offer is bought; an empty array returns true.
	/// </summary>
	bool CheckAll()
	{
		isAllPurchased = true;
		for (int i = 0; i < Offers.Length; i++) 
		{
			if (PlayerPrefs.GetInt (Offers [i].PlayerPrefsString, 0) == 0) 
			{
				isAllPurchased = false;
				Offers[i].isPurchased=false;
			} 
			else 
			{
				Offers[i].isPurchased=true;
			}
		}
		return isAllPurchased;
	}
	void ChecKNextOffer()
	{
		ShowOffer ();
	}
	/// <summary>
	/// Advances CurrentOffer and wraps it: with 4 offers and a saved 3, the next try is 0. A bought
	/// or inactive offer recurses through ChecKNextOffer and counts a step in TotalTraverse. Once
	/// the count passes Offers.Length, the panel hides itself.
	/// </summary>
	void ShowOffer()
	{
		CurrentOffer++;
		if (CurrentOffer >= Offers.Length) 
		{
			CurrentOffer = 0;
		}
		if (Offers [CurrentOffer].isPurchased || !Offers[CurrentOffer].isActive) 
		{
			TotalTraverse++;
			if (TotalTraverse > Offers.Length) 
			{
				this.gameObject.SetActive (false);
			} 
			else 
			{
				ChecKNextOffer ();
			}
		}
		else 
		{
			TotalTraverse = 0;
			// Saves the chosen index, so the next OnEnable starts from the offer after it.
			PlayerPrefs.SetInt ("CurrentOfferNew", CurrentOffer);
			PlayerPrefs.Save ();
			TotalTraverse=0;
			// Exactly one offer object stays visible.
			for (int i = 0; i < Offers.Length; i++) 
			{
				Offers [i].OfferObj.SetActive (false);
			}
			Offers [CurrentOffer].OfferObj.SetActive (true);
			if (Unity_IAP.isPriceListed) 
			{
				// Prices are written only after Unity_IAP has listed them. Indexes 0, 4 and 6 all
				// write the Christmas price into the first offer's text, and index 2 writes the
				// Halloween price. The chain below maps 1, 3, 5 and 7 to their own offers.
				if (CurrentOffer == 0 || CurrentOffer==4 || CurrentOffer==6) 
				{
					Offers [0].T_Cost.text = Unity_IAP.Cost_Christmas;
				}
				if (CurrentOffer == 2) 
				{
					Offers [2].T_Cost.text = Unity_IAP.Cost_Halloween;
				}
				if (CurrentOffer == 1) 
				{
					Offers [1].T_Cost.text = Unity_IAP.Cost_RemoveAds;
				} 
				else if (CurrentOffer == 3) 
				{
					Offers [3].T_Cost.text = Unity_IAP.Cost_AnimalBalls;
				} 
				else if (CurrentOffer == 5) 
				{
					Offers [5].T_Cost.text = Unity_IAP.Cost_NatureBalls;
				} 
				else if (CurrentOffer == 7) 
				{
					Offers [7].T_Cost.text = Unity_IAP.Cost_CoinPkg3;
				}
			}
		}
	}
	/// <summary>
	/// Re-reads the purchase flags and moves to the next offer, hiding the panel if everything is
	/// bought.
	/// </summary>
	public void OnOfferPurchased_RemoveAds ()
	{
		UpdateOfferUI ();
	}
	/// <summary>
	/// These purchase callbacks set the static defaults StoreManager reads, then load level 2.
	/// </summary>
	public void OnOfferPurchased_NatureBalls()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Nature;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.05f, false, false);
			
	}
	public void OnOfferPurchased_AnimalBalls()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Animals;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.05f, false, false);

	}
	public void OnOfferPurchased_HalloweenBalls()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Halloween;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.05f, false, false);

	}
	public void OnOfferPurchased_ChristmasStuff()
	{
		StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Christmas;
		FindObjectOfType<Loading_Manager> ().Load_Level (2, 0.05f, false, false);

	}
	/// <summary>
	/// Each buy button only records its choice; the purchase itself happens in CheckInternet after
	/// the connection test.
	/// </summary>
	public void OnPurchase_Offer_1 ()
	{
		SelectedOffer = Selected_Offer.RemoveAds;
		StartCoroutine (CheckInternet ());
	}
	public void OnPurchase_Offer_2 ()
	{
		SelectedOffer = Selected_Offer.AnimalBalls;
		StartCoroutine (CheckInternet ());
	}
	public void OnPurchase_Offer_3 ()
	{
		SelectedOffer = Selected_Offer.NatureBalls;
		StartCoroutine (CheckInternet ());
	}
	public void OnPurchase_Offer_4 ()
	{
		SelectedOffer = Selected_Offer.CoinsPackage3;
		StartCoroutine (CheckInternet ());
	}
	public void OnPurchase_Offer_5 ()
	{
		SelectedOffer = Selected_Offer.CoinsPackagePanel;
		StartCoroutine (CheckInternet ());
	}
	public void OnPurchaseHalloween()
	{
		SelectedOffer = Selected_Offer.HalloweenBalls;
		StartCoroutine (CheckInternet ());
	}
	public void OnPurchaseChristmas()
	{
		SelectedOffer = Selected_Offer.ChristmasBalls;
		StartCoroutine (CheckInternet ());
	}
	/// <summary>
	/// The overlay covers the wait for the request. On success, the recorded choice picks the
	/// Unity_IAP purchase call; the coin panel choice instead opens IAP_Container, passing true
	/// only when the active scene's build index is 3. Any request error shows the no-connection
	/// popup.
	/// </summary>
	IEnumerator CheckInternet()
	{
		Overlay.SetActive (true);
		using WWW w = new WWW ("https://www.google.com/");
		yield return w;
		Overlay.SetActive (false);
		if (w.error == null) 
		{
			if (SelectedOffer == Selected_Offer.AnimalBalls) 
			{
				FindObjectOfType<Unity_IAP> ().BuyAnimalBalls ();
			} 
			else if (SelectedOffer == Selected_Offer.ChristmasBalls) 
			{
				FindObjectOfType<Unity_IAP> ().BuyChristmasBallsFlags ();
			}
			else if (SelectedOffer == Selected_Offer.CoinsPackage3) 
			{
				FindObjectOfType<Unity_IAP> ().BuyCoinPackage_3 (15000);
			}
			else if (SelectedOffer == Selected_Offer.CoinsPackagePanel) 
			{
				if (SceneManager.GetActiveScene().buildIndex == 3) 
				{
					FindObjectOfType<IAP_Container> ().OpenIAP_Panel (true);
				} 
				else 
				{
					FindObjectOfType<IAP_Container> ().OpenIAP_Panel (false);
				}
			} 
			else if (SelectedOffer == Selected_Offer.HalloweenBalls) 
			{
				FindObjectOfType<Unity_IAP> ().BuyHalloweenBalls ();
			}
			else if (SelectedOffer == Selected_Offer.NatureBalls) 
			{
				FindObjectOfType<Unity_IAP> ().BuyNatureBalls ();
			} 
			else if (SelectedOffer == Selected_Offer.RemoveAds) 
			{
				FindObjectOfType<Unity_IAP> ().BuyRemoveAds ();
			}

		} 
		else 
		{
			PopupNoConnection.SetActive (true);
		}
	}
}
