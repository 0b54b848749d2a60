/*
 * Loads and shows full-screen Google Mobile Ads interstitials for two game modes, each with its
 * own ad object, ad unit ID and event handlers. A Request method creates and loads an ad only when
 * the stored no-ads flag is 0 and no ad object for that mode exists yet. The close and
 * load-failure handlers destroy the object and reset the field to null, so the next request can
 * build a fresh ad. ShowInterstitial_Ad picks the mode from InterstitialType, and on every path
 * where no ad is shown it calls UI_Manager.OnAdClosed at once, so play resumes as if an ad had
 * just closed. When EnableLogs is set, debug text is appended to T.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Ad_Interstitial : MonoBehaviour 
{
	public InterstitialAd interstitial_Arcade;
	public InterstitialAd interstitial_Multiplayer;
	public Text T;
	public Loading_Manager LM;
	/// <summary>
	/// Assigned in Awake, so if a scene holds several copies it points at whichever one woke last.
	/// </summary>
	public static Ad_Interstitial instance;
	public bool EnableLogs;
	/// <summary>
	/// One ad unit ID per mode; each InterstitialAd is created with the ID for its mode.
	/// </summary>
	private string ID_Interstitial_Arcade = "ca-app-pub-0000000000000000/0000000000",
		ID_Interstitial_Multiplayer = "ca-app-pub-0000000000000000/1111111111";


	public enum Interstitial_Type
	{
		ArcadeInterstitial,
		MultiplayerInterstitial
	}
	/// <summary>
	/// Chooses which of the two ad objects ShowInterstitial_Ad works with; the Request methods do
	/// not read it because each one names its mode directly.
	/// </summary>
	public Interstitial_Type InterstitialType;

	public void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Arcade Interstitial
	/// </summary>
	public void RequestInterstitial_Arcade()
	{
		// Purchase_No_Ads is read from PlayerPrefs on each call; any value other than 0 means ads
		// were removed, and nothing is loaded.
		if (PlayerPrefs.GetInt ("Purchase_No_Ads", 0) == 0) {
			// While an ad object exists, even one still loading or not yet shown, further requests
			// are ignored. The object is released in the close and failed-to-load handlers.
			if (interstitial_Arcade == null) {
				if (EnableLogs) {
					if (T != null) {
						T.text += "Requesting interstitial : Arcade\n";
					}
				}
				interstitial_Arcade = new InterstitialAd (ID_Interstitial_Arcade);
				// The handlers are attached before LoadAd, so the load or failure event for this
				// request reaches them.
				this.interstitial_Arcade.OnAdOpening += this.Interstitial_OnAdOpening_Arcade;
				this.interstitial_Arcade.OnAdClosed += this.Interstitial_OnAdClosed_Arcade;
				this.interstitial_Arcade.OnAdLoaded += this.Interstitial_OnAdLoaded_Arcade;
				this.interstitial_Arcade.OnAdFailedToLoad += this.Interstitial_OnAdFailedToLoad_Arcade;
				interstitial_Arcade.LoadAd (createAdRequest ());
			} else {
				if (EnableLogs) {
					if (T != null) {
						T.text += "Interstitial : Arcade cannot be requested\n";
					}
				}
			}
		} else {
			if (EnableLogs) {
				if (T != null) {
					T.text += "Remove Ads purchased. Interstitial for Arcade will not be requested\n";
				}
			}
		}
	}

	void Interstitial_OnAdLoaded_Arcade(object sender, System.EventArgs e)
	{
		if (EnableLogs) {
			if (T != null) {
				T.text += "Interstitial loaded : Arcade\n";
			}
		}
	}
	/// <summary>
	/// Destroying the object and clearing the field on failure lets the next
	/// RequestInterstitial_Arcade call start over; otherwise its null check would block every later
	/// request.
	/// </summary>
	void Interstitial_OnAdFailedToLoad_Arcade(object sender, AdFailedToLoadEventArgs e)
	{
		interstitial_Arcade.Destroy ();
		interstitial_Arcade = null;
	}
	/// <summary>
	/// Resumes the game through UI_Manager, then releases the ad. Each ad object is shown once, so
	/// a new one must be requested before the next show.
	/// </summary>
	void Interstitial_OnAdClosed_Arcade(object sender, System.EventArgs e)
	{
		FindObjectOfType<UI_Manager> ().OnAdClosed ();
		interstitial_Arcade.Destroy ();
		interstitial_Arcade = null;
	}
	/// <summary>
	/// ShowInterstitial_Ad already activates Black_Screen before Show; the opening event activates
	/// it again, and it stays active.
	/// </summary>
	void Interstitial_OnAdOpening_Arcade(object sender, System.EventArgs e)
	{
		LM.Black_Screen.SetActive (true);
	}

	/// <summary>
	/// Detaches the handlers from any ad objects still held, so their events no longer reach this
	/// component while it is disabled.
	/// </summary>
	private void OnDisable ()
	{
		if (this.interstitial_Multiplayer != null) {
			this.interstitial_Multiplayer.OnAdOpening -= this.Interstitial_OnAdOpening_Multiplayer;
			this.interstitial_Multiplayer.OnAdClosed -= this.Interstitial_OnAdClosed_Multiplayer;
			this.interstitial_Multiplayer.OnAdLoaded -= this.Interstitial_OnAdLoaded_Multiplayer;
			this.interstitial_Multiplayer.OnAdFailedToLoad -= this.Interstitial_OnAdFailedToLoad_Multiplayer;
		}
		if (this.interstitial_Arcade != null) {
			this.interstitial_Arcade.OnAdOpening -= this.Interstitial_OnAdOpening_Arcade;
			this.interstitial_Arcade.OnAdClosed -= this.Interstitial_OnAdClosed_Arcade;
			this.interstitial_Arcade.OnAdLoaded -= this.Interstitial_OnAdLoaded_Arcade;
			this.interstitial_Arcade.OnAdFailedToLoad -= this.Interstitial_OnAdFailedToLoad_Arcade;
		}
	}

	// Returns an ad request.
	private AdRequest createAdRequest()
	{
		// Builds a request with no targeting or extra options.
		return new AdRequest.Builder()
			.Build();
	}

	/// <summary>
	/// Multiplayer Interstitial
	/// </summary>
	public void RequestInterstitial_Multiplayer()
	{
		// Mirrors RequestInterstitial_Arcade using the multiplayer field, ad unit ID and handlers,
		// so each mode can hold its own ad at the same time.
		if(PlayerPrefs.GetInt("Purchase_No_Ads",0) == 0)
		{
			if(interstitial_Multiplayer == null)
			{
				if(EnableLogs)
				{
					if (T != null) {
						T.text += "Requesting interstitial : Multiplayer\n";
					}
				}
				interstitial_Multiplayer = new InterstitialAd(ID_Interstitial_Multiplayer);
				this.interstitial_Multiplayer.OnAdOpening += this.Interstitial_OnAdOpening_Multiplayer;
				this.interstitial_Multiplayer.OnAdClosed += this.Interstitial_OnAdClosed_Multiplayer;
				this.interstitial_Multiplayer.OnAdLoaded += this.Interstitial_OnAdLoaded_Multiplayer;
				this.interstitial_Multiplayer.OnAdFailedToLoad += this.Interstitial_OnAdFailedToLoad_Multiplayer;
				interstitial_Multiplayer.LoadAd(createAdRequest());
			}
			else
			{
				if(EnableLogs)
				{
					if (T != null) {
						T.text += "Interstitial cannot be requested : Multiplayer\n";
					}
				}	
			}
		}
		else
		{
			if(EnableLogs)
			{
				if (T != null) {
					T.text += "Remove Ads purchased. Interstitial for Multiplayer will not be requested\n";
				}
			}		
		}
	}

	void Interstitial_OnAdLoaded_Multiplayer(object sender, System.EventArgs e)
	{
		if(EnableLogs)
		{
			if (T != null) {
				T.text += "Interstitial loaded : Multiplayer\n";
			}
		}
	}
	/// <summary>
	/// As in the arcade handler, clearing the field is what allows a later request to build a new
	/// ad.
	/// </summary>
	void Interstitial_OnAdFailedToLoad_Multiplayer(object sender, AdFailedToLoadEventArgs e)
	{
		interstitial_Multiplayer.Destroy ();
		interstitial_Multiplayer = null;
	}
	void Interstitial_OnAdClosed_Multiplayer(object sender, System.EventArgs e)
	{
		FindObjectOfType<UI_Manager> ().OnAdClosed ();
		interstitial_Multiplayer.Destroy ();
		interstitial_Multiplayer = null;
	}
	void Interstitial_OnAdOpening_Multiplayer(object sender, System.EventArgs e)
	{
		LM.Black_Screen.SetActive(true);
	}

	public void ShowInterstitial_Ad()
	{
		if (EnableLogs) {
			if (T != null) {
				T.text += "Show Interstitial called\n";
			}
		}
		// Any other value, which can only be MultiplayerInterstitial, takes the multiplayer
		// branch.
		if (InterstitialType == Interstitial_Type.ArcadeInterstitial) {
			if (PlayerPrefs.GetInt ("Purchase_No_Ads", 0) == 0) {
				if (EnableLogs) {
					if (T != null) {
						T.text += "Remove ads not purchased\n";
					}
				}
				// Ads are shown only on Android; on any other platform the call prints to the
				// console and resumes play at once.
				if (Application.platform == RuntimePlatform.Android) {
					if (interstitial_Arcade != null) {
						if (EnableLogs) {
							if (T != null) {
								T.text += "Interstitial object is not null : Arcade\n";
							}
						}
						if (this.interstitial_Arcade.IsLoaded ()) {
							if (EnableLogs) {
								if (T != null) {
									T.text += "Showing interstitial : Arcade\n";
								}
							}
							// Once the ad is shown, resuming is left to the close handler, which
							// calls UI_Manager.OnAdClosed after the ad is dismissed.
							LM.Black_Screen.SetActive (true);
							interstitial_Arcade.Show ();
						} else {
							if (EnableLogs) {
								if (T != null) {
									T.text += "Interstitial : Arcade not loaded yet\n";
								}
							}
							// An ad that is still loading is not waited for: play resumes, and the
							// pending ad object is kept, so a later show can use it once it has
							// loaded.
							FindObjectOfType<UI_Manager> ().OnAdClosed ();
						}
					} else {
						if (EnableLogs) {
							if (T != null) {
								T.text += "Interstitial : Arcade is null\n";
							}
						}
						FindObjectOfType<UI_Manager> ().OnAdClosed ();
					}
				} else {
					print ("Show Interstitial() called : Arcade");
					FindObjectOfType<UI_Manager> ().OnAdClosed ();
				}
			} else {
				if (EnableLogs) {
					if (T != null) {
						T.text += "Remove ads purchased\n";
					}
				}
				print ("Remove ads purchased. Ads will not be shown");
				// Even with ads removed, the call still reports an ad close, so callers need no
				// separate path.
				FindObjectOfType<UI_Manager> ().OnAdClosed ();
			}
		} else {					// For Multiplayer Interstitial
			if(PlayerPrefs.GetInt("Purchase_No_Ads",0) == 0)
			{
				if(EnableLogs)
				{
					if (T != null) {
						T.text += "Remove ads not purchased\n";
					}
				}
				if(Application.platform == RuntimePlatform.Android)
				{
					if (interstitial_Multiplayer != null)
					{
						if(EnableLogs)
						{
							if (T != null) {
								T.text += "Interstitial object is not null : Multiplayer\n";
							}
						}
						if (this.interstitial_Multiplayer.IsLoaded())
						{
							if(EnableLogs)
							{
								if (T != null) {
									T.text += "Showing interstitial : Multiplayer\n";
								}
							}
							LM.Black_Screen.SetActive (true);
							// As in the arcade branch, the close handler resumes play and releases
							// this ad object.
							interstitial_Multiplayer.Show();
						}
						else
						{
							if(EnableLogs)
							{
								if (T != null) {
									T.text += "Interstitial : Multiplayer not loaded yet\n";
								}
							}
							FindObjectOfType<UI_Manager> ().OnAdClosed ();
						}
					}
					else
					{
						if (EnableLogs) {
							if (T != null) {
								T.text += "Interstitial is null : Multiplayer\n";
							}
						}
						FindObjectOfType<UI_Manager> ().OnAdClosed ();
					}
				}
				else
				{
					print ("Show Interstitial() called");
					FindObjectOfType<UI_Manager> ().OnAdClosed ();
				}
			}
			else
			{
				if(EnableLogs)
				{
					if (T != null) {
						T.text += "Remove ads purchased\n";
					}
				}
				print("Remove ads purchased. Ads will not be shown");
				FindObjectOfType<UI_Manager> ().OnAdClosed ();
			}
		}
	}
}
