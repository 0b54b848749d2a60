using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// Lives on from the splash scene. Every scene change goes through Load_Level, which covers it
/// with Loading_Screen and hides Loading_Screen and Black_Screen once the new scene is active.
/// It also keeps the ad cadence that UI_Manager drives, and starts an online match once both
/// players have loaded it.
/// </summary>
public class Loading_Manager : MonoBehaviour
{
	public GameObject Loading_Screen;
	public GameObject Black_Screen;

	public enum Ad_Type
	{
		Interstitial,
		Skippable_Video
	}
	/// <summary>
	/// The kind of ad UI_Manager shows at the next ad step. UI_Manager sets it back to
	/// Interstitial after a skippable video.
	/// </summary>
	public Ad_Type AdType;

	/// <summary>
	/// UI_Manager counts wins and losses here, since this object outlives the level scenes, and
	/// swaps each target between its two values whenever the count reaches it.
	/// </summary>
	public int TotalPlayWin1 = 3, TotalPlayWin2 = 2;
	public int TotalPlayLose1 = 3, TotalPlayLose2 = 2;
	[HideInInspector]
	public int CurrentTotalPlayWin, CurrentTotalPlayLose;
	[HideInInspector]
	public int TargetTotalPlayWin, TargetTotalPlayLose;

	public InterstitialAd Skippable_Video;
	private string ID_Skippable_Video = "ca-app-pub-0000000000000000/2222222222";

	const int Match_Scene = 4;
	bool isLevelLoaded;
	bool isOpponentLevelLoaded;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		TargetTotalPlayWin = TotalPlayWin1;
		TargetTotalPlayLose = TotalPlayLose1;
	}

	void Start ()
	{
		Request_Skippable_Video ();
	}

	/// <summary>
	/// With isGamePlay set, callers pass the level scene's build index minus one (UI_Manager
	/// passes the active level's index - 1 to reload it, PhotonMultiplayerManager passes 3 for
	/// the match scene 4), so the scene loaded is the next one. Otherwise scene is loaded as it
	/// is. isRoundOver is set by every load that leaves or starts a round; nothing here depends
	/// on it.
	/// </summary>
	public void Load_Level (int scene, float delay, bool isGamePlay, bool isRoundOver)
	{
		int Scene_Index = scene;
		if (isGamePlay)
		{
			Scene_Index = scene + 1;
		}

		isLevelLoaded = false;
		if (Scene_Index != Match_Scene)
		{
			isOpponentLevelLoaded = false;
		}

		StartCoroutine (Load_Now (Scene_Index, delay));
	}

	IEnumerator Load_Now (int Scene_Index, float delay)
	{
		// Realtime, so a load asked for while the game is paused still starts.
		yield return new WaitForSecondsRealtime (delay);

		Loading_Screen.SetActive (true);

		AsyncOperation async = SceneManager.LoadSceneAsync (Scene_Index);
		while (!async.isDone) {
			yield return null;
		}

		// Nothing else hides Black_Screen once an ad has raised it.
		Black_Screen.SetActive (false);

		if (Scene_Index == Match_Scene)
		{
			// The match scene stays behind Loading_Screen until both players have loaded it.
			isLevelLoaded = true;
			PhotonMultiplayerManager PMM = FindObjectOfType<PhotonMultiplayerManager> ();
			if (PMM)
			{
				PMM.SendLevelLoadAcknowledgement ();
			}
			Start_Match_IfReady ();
		}
		else
		{
			Loading_Screen.SetActive (false);
		}
	}

	/// <summary>
	/// The opponent's acknowledgement, through PhotonMultiplayerManager.OnOpponentsLevelLoaded.
	/// It can arrive before this side has finished loading.
	/// </summary>
	public void OnOpponentLevelLoaded ()
	{
		isOpponentLevelLoaded = true;
		Start_Match_IfReady ();
	}

	void Start_Match_IfReady ()
	{
		if (!isLevelLoaded || !isOpponentLevelLoaded)
		{
			return;
		}
		isLevelLoaded = false;
		isOpponentLevelLoaded = false;

		PhotonMultiplayerManager PMM = FindObjectOfType<PhotonMultiplayerManager> ();
		// A disconnect while loading has already moved Status on, and
		// PhotonMultiplayerManager handles that case.
		if (PMM && PMM.Status == PhotonMultiplayerManager.MultiplayerStatus.Loading)
		{
			PMM.Status = PhotonMultiplayerManager.MultiplayerStatus.Playing;
			// As after a rematch: 1 s later the ball is released, Loading_Screen goes and the
			// countdown starts.
			UI_Manager UM = FindObjectOfType<UI_Manager> ();
			if (UM)
			{
				UM.Invoke ("Enable_Match_Now", 1);
			}
		}
	}

	void Request_Skippable_Video ()
	{
		if (PlayerPrefs.GetInt ("Purchase_No_Ads", 0) == 0)
		{
			if (Skippable_Video == null)
			{
				Skippable_Video = new InterstitialAd (ID_Skippable_Video);
				Skippable_Video.OnAdOpening += Skippable_Video_OnAdOpening;
				Skippable_Video.OnAdClosed += Skippable_Video_OnAdClosed;
				Skippable_Video.LoadAd (new AdRequest.Builder ().Build ());
			}
		}
	}

	/// <summary>
	/// Like Ad_Interstitial.ShowInterstitial_Ad, every path ends in UI_Manager.OnAdClosed: at
	/// once when ads were removed or no video is loaded, otherwise when the video closes.
	/// </summary>
	public void Show_Skippable_Video_Ad ()
	{
		if (PlayerPrefs.GetInt ("Purchase_No_Ads", 0) != 0)
		{
			print ("Remove ads purchased. Ads will not be shown");
			FindObjectOfType<UI_Manager> ().OnAdClosed ();
		}
		else if (Skippable_Video != null && Skippable_Video.IsLoaded ())
		{
			Black_Screen.SetActive (true);
			Skippable_Video.Show ();
		}
		else
		{
			print ("Skippable video not loaded");
			// A request that failed never loads, so a fresh one replaces it.
			Skippable_Video = null;
			Request_Skippable_Video ();
			FindObjectOfType<UI_Manager> ().OnAdClosed ();
		}
	}

	void Skippable_Video_OnAdOpening (object sender, System.EventArgs e)
	{
		Black_Screen.SetActive (true);
	}

	void Skippable_Video_OnAdClosed (object sender, System.EventArgs e)
	{
		FindObjectOfType<UI_Manager> ().OnAdClosed ();
		Skippable_Video = null;
		Request_Skippable_Video ();
	}
}
