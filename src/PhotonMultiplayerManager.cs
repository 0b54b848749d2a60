/*
 * Runs a two-player match over Photon, from finding an opponent through play, results and rematch.
 * Matchmaking first checks for internet, then joins a random room or creates a two-seat one. It
 * waits for a second player, or starts a bot after a randomly chosen wait, and then swaps details
 * and a level index by RPC before loading the match. Status holds the current phase, and each
 * Photon callback branches on it, so the same callback acts differently in matchmaking, loading
 * and play. During play, Update counts down after the opponent drops, and a reconnecting side
 * rejoins CurrentRoomName and asks the other side where the match stands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PhotonMultiplayerManager : MonoBehaviour {

	public enum Connect_Type {NewGame=0,ReConnect=1}
	public enum MultiplayerStatus {NotConnected=0,ConnectingToRoom=1,ReadyInLobby=2,WaitingForOpponent=3,WaitingForPing=4,Loading=5,Playing=6,InResult=7,NextMatchRequested=8}
	public CloudRegionCode SelectedRegion;
	public bool isMaster;
	public Text T_Status;
	public PhotonPingCalculator PPC;

	public GameObject ScreenMatchMaking;

	/// <summary>
	/// Current phase. OnJoinedRoom, OnPhotonPlayerConnected, OnPhotonPlayerDisconnected, OnLeftRoom
	/// and Update all read it and change it, so it decides which branch each callback takes.
	/// </summary>
	public MultiplayerStatus Status;

	[Header("Player Details")]
	public Sprite S_Player;
	public Sprite S_Opponent;

	public string Name_Player;
	public string Name_Opponent;
	public string URL_Player;
	public string URL_Opponent;

	public Image Im_Player;
	public Image Im_Opponent;

	public Text T_PlayerName;
	public Text T_OpponentName;
	public ChatManager CM;
	public Loading_Manager LM;
	public UI_Manager UM;


	public GameObject PopupRematch;
	public GameObject OverlayRematch;
	public Text T_Rematch;
	/// <summary>
	/// Seconds StartTimer copies into CurrentT when it arms the rematch wait.
	/// </summary>
	public int RematchMaxWaitTime = 20;
	public int RematchWaiting;
	float CurrentT;
	public bool IsWaitingRematch;
	public Text TimerPopup;
    public GameObject ButtonBack;
	public Sprite S_Default;
	public string N_Default;

	public GameObject ButtonOK;
	public string CurrentRoomName;
    public string CurrentPlayerID;
	public GameObject PopupPlayerDis;
	public Text T_Title;
	public GameObject PopupConnection;

	public List<Sprite> S_List;
	public Image ImMatchMaking;
	public int CurrentRandomPic;
	public bool isFindingOpponent;
	public float SequenceDelay;
	public GameObject LoadingOverlay;
	public GPGS_Manager GM;

	public CoinAnimation CA;

	public GameObject ButtonQuit;
	/// <summary>
	/// Seconds after a disconnect during play before Update shows ButtonQuit.
	/// </summary>
	public int QuitTimeOut;
	float T_QUit;
	public bool iSQuitSitation;

	public int LevelIndex;
	public GameObject MultiplayerUnlocked;
	public CoinAnimation CA_Rematch;

	/// <summary>
	/// Seconds a dropped opponent has to come back. TDisCon counts down from this value, and the
	/// bar's fill is TDisCon / DisconnectTime, so 7.5 left of 15 shows half full.
	/// </summary>
	public float DisconnectTime;
	public float TDisCon;

	public bool IsOpponentConnected;
    public int OpponentsMaxLevels;

	public GameObject Loading_2;
	public bool AllowMatchMaking;

	/// <summary>
	/// SendLevelIndex draws levels from this range, 11 to 25 inclusive. Start copies both limits
	/// into the statics below.
	/// </summary>
	private int MinMultiplayerLevels = 11;
	private int MaxMultiplayerLevels = 25;
	public static int MultiplayerMaxLevels;
	public static int MultiplayerMinLevels;

	[SpaceAttribute]
	[HeaderAttribute("Bots")]
	public int[]RandomWaits;
	public int BotWaitingIndex;
	public float T_Bot;
	public bool isWaitingForBot;
	/// <summary>
	/// Static, so the value belongs to the class and not to one instance.
	/// </summary>
	public static bool isBotPlaying;

	public GameObject BallBot;
	public Random_DP_Names RDN;
	public int BotNameIndex;
	public Skins_Container SC;
	public FlagsContainer FC;
	public int TotalSkins;
	public int BotSkin;
	public int BotFlag;
	public float RematchRespondTime;
	public static bool HasBotFinishedAlready;
	public int BackButtonWait;
    public bool isPlayerReadyForRematch;
    public bool isOpponentReadyForRematch;

	public Sprite[] ProfilePics;
	public int MyPing;
	public int OpponentPing;
    public GameObject LoadingLeave;


	void Awake ()
	{
		// Finds the ping calculator and gives it this manager in Awake, so PPC is already linked
		// when Start reads PPC.Status.
		PPC = FindObjectOfType<PhotonPingCalculator> ();
		PPC.PMM = this;
	}
    /// <summary>
    /// Set by OnClickBack, so that OnConnectedToMaster knows to close the matchmaking screen after
    /// leaving a room.
    /// </summary>
    public bool isBackButton;

    // Use this for initialization
    void Start () 
	{
        TotalSkins = SC.TexturesBall.Length;

        MultiplayerMaxLevels = MaxMultiplayerLevels;
        MultiplayerMinLevels = MinMultiplayerLevels;

        ButtonQuit.SetActive (false);
        GM = FindObjectOfType<GPGS_Manager>();

		LoadingOverlay.SetActive (false);
		PopupPlayerDis.SetActive (false);
		ImMatchMaking.gameObject.SetActive (false);

		// The profile picture is chosen once and stored. The int Random.Range excludes its upper
		// bound, so the index runs from 0 to ProfilePics.Length - 1.
		if (!PlayerPrefs.HasKey ("PlayerProfilePicIndex")) 
		{
			PlayerPrefs.SetInt ("PlayerProfilePicIndex", Random.Range(0,ProfilePics.Length));
			PlayerPrefs.Save ();
		}


		SetPlayerPic (ProfilePics [PlayerPrefs.GetInt ("PlayerProfilePicIndex")]);
		SetPlayerDetails (GM.PlayerName, string.Empty);


		// Any other ping-calculator status leaves Status at its current value.
		if (PPC.Status == PhotonPingCalculator.ProcessStatus.ConnectedToBest)
		{
			Status = MultiplayerStatus.ReadyInLobby;
		}
		else if(PPC.Status == PhotonPingCalculator.ProcessStatus.NoNetwork || PPC.Status == PhotonPingCalculator.ProcessStatus.Disconnected)
		{
			Status = MultiplayerStatus.NotConnected;
		}

		ScreenMatchMaking.SetActive (false);
	}

    /// <summary>
    /// Cycles ImMatchMaking through S_List every SequenceDelay seconds while isFindingOpponent is
    /// true, wrapping to 0. With three sprites the order is 0, 1, 2, 0. Once the flag is false, no
    /// further call is scheduled, so the cycle stops.
    /// </summary>
    void ShowRandomPicsForMatchMaking()
    {
        ImMatchMaking.sprite = S_List[CurrentRandomPic];

        if (isFindingOpponent)
        {
            CurrentRandomPic++;
            if (CurrentRandomPic >= S_List.Count)
            {
                CurrentRandomPic = 0;
            }
            ImMatchMaking.sprite = S_List[CurrentRandomPic];
            Invoke ("ShowRandomPicsForMatchMaking",SequenceDelay);
        }

    }


	/// <summary>
	/// Entry point for matchmaking. It clears the last opponent's name and picture and the bot
	/// flag, then starts the internet check. When that check succeeds, it leads to
	/// OnConnectionChecked_ForMatchmaking.
	/// </summary>
	public void Function_JoinOrCreateRoomAdvance()
	{
		ResetOpponentDetails ();
		isBotPlaying = false;
		T_Status.text = DynamicTranslation.TranslateTextOnIndex(85);
		CheckConnection_ForMatchMaking();
	}
	/// <summary>
	/// Maps Photon's connection state onto Status, then chooses how to continue. A client that is
	/// already in a room keeps its current Status.
	/// </summary>
	void OnConnectionChecked_ForMatchmaking()
	{
		if (PhotonNetwork.connected && !PhotonNetwork.inRoom) 
		{
			Status = MultiplayerStatus.ReadyInLobby;
		}
		else if (!PhotonNetwork.connected)
		{
			Status = MultiplayerStatus.WaitingForPing;
		}

		LoadingOverlay.SetActive(false);

		ScreenMatchMaking.SetActive(true);
		// Only lobby or offline states start a new random join. A client that is not connected was
		// set to wait above: it waits for the ping pass, and CheckForStuck retries once a second
		// until it is connected.
		if (Status == MultiplayerStatus.ReadyInLobby || Status == MultiplayerStatus.NotConnected) 
		{
			Status = MultiplayerStatus.ConnectingToRoom;
            ButtonBack.SetActive(false);
            Invoke("ChecKBackForFindingRoom",5f);
			T_Status.text = DynamicTranslation.TranslateTextOnIndex(86);
            // When AllowMatchMaking is false, Status still moves to ConnectingToRoom, but no join
            // request is sent.
            if (AllowMatchMaking)
            {
                // If no open room exists, Photon calls OnPhotonRandomJoinFailed, and that callback
                // creates a room instead.
                PhotonNetwork.JoinRandomRoom () ;
            }
		}
		else if(Status == MultiplayerStatus.WaitingForOpponent)
		{
			Status = MultiplayerStatus.ConnectingToRoom;
            ButtonBack.SetActive(false);
            T_Status.text = DynamicTranslation.TranslateTextOnIndex(86);
            if (AllowMatchMaking)
            {
                PhotonNetwork.JoinRandomRoom ();
            }
		}
		else
		{
            ButtonBack.SetActive(true);
			Status = MultiplayerStatus.WaitingForPing;
			T_Status.text = DynamicTranslation.TranslateTextOnIndex(87);
			Invoke ("CheckForStuck",1);
		}
	}

	/// <summary>
	/// Polls once a second while the matchmaking screen is open, and stops polling as soon as the
	/// screen closes. When the client is connected, it forces ReadyInLobby so that the next pass
	/// starts a random join.
	/// </summary>
	void CheckForStuck()
	{
		if (ScreenMatchMaking.activeSelf) 
		{
			if (PhotonNetwork.connected)
			{
				Status = MultiplayerStatus.ReadyInLobby;
				OnConnectionChecked_ForMatchmaking();
			}
			else
			{
				Invoke ("CheckForStuck",1);
			}
		}
	}

	void ChecKBackForFindingRoom()
	{
		if (Status == MultiplayerStatus.ReadyInLobby) 
		{
			ButtonBack.SetActive (true);
		}
	}

	/// <summary>
	/// When the matchmaking screen was waiting for the ping pass, matchmaking restarts from the
	/// beginning. When the client was marked not connected, it is only marked ready.
	/// </summary>
	public void OnPingCalculationDone()
	{
		if (Status == MultiplayerStatus.WaitingForPing  && ScreenMatchMaking.activeSelf) 
		{
			Status = MultiplayerStatus.ReadyInLobby;
			Function_JoinOrCreateRoomAdvance ();
		}
		else if(Status == MultiplayerStatus.NotConnected)
		{
			Status = MultiplayerStatus.ReadyInLobby;
		}
	}

	/// <summary>
	/// During play, this shows the disconnect overlay without an OK button and starts the quit
	/// timer. While waiting for an opponent, it stops the picture cycle and offers the back button.
	/// </summary>
	void OnDisconnectedFromPhoton()
	{
		print ("Disconnected from photon");
		if (Status == MultiplayerStatus.Playing) 
		{
			OverlayRematch.SetActive (true);
			T_Title.text = DynamicTranslation.TranslateTextOnIndex(88);
			T_Rematch.text = DynamicTranslation.TranslateTextOnIndex(89);
			ButtonOK.SetActive (false);
			StartQuitTimer ();
		}
		else if(Status == MultiplayerStatus.WaitingForOpponent)
		{
			PopupConnection.SetActive (true);
			ButtonBack.SetActive (true);
			T_Status.text = DynamicTranslation.TranslateTextOnIndex(90);
			ImMatchMaking.gameObject.SetActive (false);
			isFindingOpponent = false;
		}
	}

	/// <summary>
	/// Update counts T_QUit down each frame and shows ButtonQuit once it reaches zero. With
	/// QuitTimeOut at 10, the button appears after about ten seconds.
	/// </summary>
	void StartQuitTimer()
	{
		iSQuitSitation = true;
		T_QUit =QuitTimeOut;
	}

	void StopQuitTimer()
	{
		iSQuitSitation = false;
		T_QUit = 0;
		ButtonQuit.SetActive (false);
	}

	public void QuitFromNoInternet()
	{
		StopQuitTimer ();
		ButtonQuit.SetActive (false);
		LeaveRoomManually (false);

		// Loads level 1 only when the active scene's build index is 4. In any other scene, only
		// the room is left.
		if (SceneManager.GetActiveScene ().buildIndex == 4) 
		{
			FindObjectOfType<Loading_Manager> ().Load_Level (1, 0.1f, false, false);
		}
	}
	/// <summary>
	/// Three independent jobs run here: the bot wait, the quit timer and the opponent-disconnect
	/// countdown during play.
	/// </summary>
	void Update()
	{
		if (isWaitingForBot && isFindingOpponent && Status == MultiplayerStatus.WaitingForOpponent)
		{
			// T_Bot grows only while all three conditions hold. With RandomWaits {8, 15} and index
			// 1, the bot starts after 15 seconds. StartBotMatch moves Status to Loading, so this
			// block stops firing after it.
			T_Bot += Time.deltaTime;
			if (T_Bot >= RandomWaits[BotWaitingIndex])
			{
				StartBotMatch ();
			}
		}

		if (iSQuitSitation)
		{
			if (T_QUit > 0)
			{
				T_QUit -= Time.deltaTime;
			}
			else
			{
				ButtonQuit.SetActive (true);
			}
		}

		if (Status == MultiplayerStatus.Playing)
		{
			if (IsOpponentConnected) 
			{
				if(UM)
				{
					UM.DisconnectBar.gameObject.SetActive(false);
					UM.T_OD.gameObject.SetActive (false);
				}
			}
			else
			{
				if (TDisCon > 0) 
				{
					TDisCon -= Time.deltaTime;
					// The countdown shows whole seconds, because the cast truncates: 4.7 seconds
					// left shows 4.
					if(UM)
						UM.T_OD.text = DynamicTranslation.TranslateTextOnIndex(207)+" : "+((int)TDisCon).ToString();
				}
				else
				{
					TDisCon = 0;
					// Marking the opponent connected keeps this branch from firing again on later
					// frames. The side that stayed then leaves the room and is shown the win with
					// 3.
					IsOpponentConnected = true;
					LeaveRoomManually(false);
					TellToOpponent_He_Won (3);
				}

				if(UM)
				{
					UM.DisconnectBar.fillAmount = (TDisCon / DisconnectTime);

					UM.T_OD.gameObject.SetActive (true);
					UM.DisconnectBar.gameObject.SetActive(true);
				}

			}

		}
	}

	/// <summary>
	/// Creates a room only while the matchmaking screen is open. A null name lets Photon name the
	/// room. The room is open and visible and holds at most two players.
	/// </summary>
	void OnPhotonRandomJoinFailed( object[] CodeAndMessage ) 
	{
        CancelInvoke("ChecKBackForFindingRoom");
		if (ScreenMatchMaking.activeSelf)
        {
            Status = MultiplayerStatus.ConnectingToRoom;
            LogManager.AddLog ("Creating Room");
			T_Status.text = DynamicTranslation.TranslateTextOnIndex(95);
			RoomOptions Opt = new RoomOptions ();
			TypedLobby Lobby = new TypedLobby ();
			Opt.IsOpen = true;
			Opt.IsVisible = true;
			Opt.MaxPlayers = 2;
			Lobby.Type = LobbyType.Default;

			PhotonNetwork.CreateRoom (null, Opt, Lobby);
		}
	}

	[PunRPC]
	public void OnOpponentPingReceived(int pingValue)
	{
		OpponentPing = pingValue;
	}

	/// <summary>
	/// Invoked two seconds after StartGameNow. It sends this side's ping to the other side, whose
	/// OnOpponentPingReceived stores it.
	/// </summary>
	void CheckMyPing()
	{
		if (PhotonNetwork.connected) 
		{
			MyPing = PhotonNetwork.GetPing ();

			GetComponent<PhotonView> ().RPC ("OnOpponentPingReceived" , PhotonTargets.Others , MyPing);
		}
		
	}

	/// <summary>
	/// The only JoinRoom call here is the rejoin in OnReConnected. When it fails, the room identity
	/// is cleared and the player-disconnected popup is shown.
	/// </summary>
	void OnPhotonJoinRoomFailed(object[] CodeAndMessage)
	{
		isMaster = false;
		CurrentPlayerID = string.Empty;
		CurrentRoomName = string.Empty;
		OverlayRematch.SetActive (false);
		PopupPlayerDis.SetActive (true);
	}

	/// <summary>
	/// During play, this rejoins the stored room, and OnJoinedRoom's Playing branch then decides
	/// whether to resume. In matchmaking states with the screen open, the connection path runs
	/// again.
	/// </summary>
	public void OnReConnected()
	{
		PopupConnection.SetActive (false);
		if (Status == MultiplayerStatus.Playing) 
		{
			OverlayRematch.SetActive (true);
			T_Title.text = DynamicTranslation.TranslateTextOnIndex(96);
			T_Rematch.text = DynamicTranslation.TranslateTextOnIndex(97);

			StopQuitTimer ();
			PhotonNetwork.JoinRoom (CurrentRoomName);
		}
		else if(Status == MultiplayerStatus.ReadyInLobby && ScreenMatchMaking.activeSelf)
		{
			OnConnectionChecked_ForMatchmaking ();
		}
        else if (Status == MultiplayerStatus.WaitingForOpponent && ScreenMatchMaking.activeSelf)
        {
            OnConnectionChecked_ForMatchmaking ();
        }
	}

	void StartGameNow()
	{
        // Runs four seconds after the opponent is found. If the opponent dropped in between,
        // WhenPlayerDisconnectedWhileLoading has already set WaitingForOpponent, so nothing is
        // spawned.
        if (Status == MultiplayerStatus.Loading) 
        {
            ScreenMatchMaking.SetActive (false);
		    PlayerPrefs.SetInt("FirstControls",1);
            // The bot match uses a plain local Instantiate, with nothing networked. A real match
            // spawns the ball through PhotonNetwork so that the other side sees it.
            GameObject PlayerBall = isBotPlaying ? Instantiate (Resources.Load ("Ball_1_Prefab")) as GameObject : PhotonNetwork.Instantiate ("Ball_1_Prefab", Vector3.zero, Quaternion.identity, 0);
            if (isBotPlaying)
            {
                // The player's ball is made while this side still owns the room, so it stays this
                // side's ball; the bot's, made after leaving, is the opponent's.
                LeaveRoomManually (false);
                GameObject BB = Instantiate (BallBot);
                // The bot ball's mesh and texture both come from the same random BotSkin index, so
                // the shape always matches the texture.
                BB.GetComponent<MeshFilter> ().mesh = SC.meshType [BotSkin] == Skins_Container.MeshType.MeshGolf ? SC.MeshGolf : SC.MeshSports;
                BB.GetComponent<Renderer> ().material.mainTexture = SC.TexturesBall [BotSkin];
            }
            FindObjectOfType<Loading_Manager>().Load_Level(3 , 0.5f, true, true);
            IsOpponentConnected = true;
            Invoke("CheckMyPing" , 2);

		}
	}

	/// <summary>
	/// No opponent came within the wait: a bot's details arrive as an opponent's would, and the
	/// match starts as when an opponent joins.
	/// </summary>
	void StartBotMatch()
	{
		isBotPlaying = true;
		// The name and the picture share BotNameIndex, so the bot's name and face stay paired.
		BotNameIndex = RDN.GiveNextPicIndex ();
		BotSkin = Random.Range (0, TotalSkins);
		BotFlag = Random.Range (0, FC.TotalFlags);
		// Passing MaxMultiplayerLevels as the bot's level count makes SendLevelIndex draw from the
		// full range, because this side is master while waiting.
		OnOpponentDetailReceived (RDN.Names [BotNameIndex], string.Empty, MaxMultiplayerLevels, BotFlag);
		// Cancels the random picture that SetOpponentDetails scheduled, so that it can't overwrite
		// the bot's picture a moment later.
		CancelInvoke ("SetRandomPicForOpponent");
		SetOpponentPic (RDN.ProfilePics [BotNameIndex]);
		OnPhotonPlayerConnected (null);
	}

	void OnCreatedRoom()
	{
		LogManager.AddLog ("Room Created");
		T_Status.text = DynamicTranslation.TranslateTextOnIndex(98);
		// The side that created the room is master, and it is the one that picks the level.
		isMaster = true;
	}

	void OnPhotonCreateRoomFailed(object[] codeAndMsg) 
	{
		// With the matchmaking screen open, the whole internet check and join run again.
		// Otherwise, the client leaves and returns to the lobby.
		if (ScreenMatchMaking.activeSelf) 
		{
			CheckConnection_ForMatchMaking ();
			T_Status.text = DynamicTranslation.TranslateTextOnIndex(87);
		} else 
		{
			LeaveRoomManually (false);
			Status = MultiplayerStatus.ReadyInLobby;
		}
	}

    void OnJoinedRoom()
    {
		CancelInvoke ("ChecKBackForFindingRoom");
		if (Status == MultiplayerStatus.ConnectingToRoom) 
		{				
            CurrentRoomName = PhotonNetwork.room.Name;
            CurrentPlayerID = PhotonNetwork.player.UserId;

            LogManager.AddLog ("Room Joined");

            // A count of two means this side joined an existing room. It is therefore not master:
            // it sends its details and lets the creator pick the level. StartGameNow follows four
            // seconds later.
            if (PhotonNetwork.room.PlayerCount == 2) 
            {
                LogManager.AddLog ("Starting Game..");
                T_Status.text = DynamicTranslation.TranslateTextOnIndex(99);
                PhotonNetwork.room.IsVisible = false;
                ButtonBack.SetActive(false);
                isMaster = false;
                SendPlayerDetailToOpponent ();
                Status = MultiplayerStatus.Loading;
                Invoke ("StartGameNow", 4);
                ImMatchMaking.gameObject.SetActive (false);
                isFindingOpponent = false;
                ButtonBack.SetActive(false);
            }
            else 
            {
                // This side is alone in the room. It shows the cycling pictures, becomes master
                // and waits, either for OnPhotonPlayerConnected or for the bot timer in Update.
                ImMatchMaking.gameObject.SetActive (true);
                isFindingOpponent = true;
                ShowRandomPicsForMatchMaking ();
                T_Status.text = DynamicTranslation.TranslateTextOnIndex(100);
                isMaster = true;
                Status = MultiplayerStatus.WaitingForOpponent;
                CheckBackButton();
                // With no wait set there is no bot.
                T_Bot = 0;
                isWaitingForBot = RandomWaits.Length > 0;
                if (isWaitingForBot)
                    BotWaitingIndex = Random.Range (0, RandomWaits.Length);
            }
		}
		else if (Status == MultiplayerStatus.Playing) 
		{
			// A rejoin during play. If the opponent is still in the room, a new networked ball is
			// spawned and the opponent is asked for its status. If not, the room is left and the
			// OK button is offered.
			if (PhotonNetwork.room.PlayerCount == 2)
			{
                PhotonNetwork.Instantiate ("Ball_1_Prefab", Vector3.zero, Quaternion.identity, 0);
				AskOpponentForStatus ();
			}
			else
			{
				LeaveRoomManually (false);
				T_Title.text = DynamicTranslation.TranslateTextOnIndex(101);
				T_Rematch.text = DynamicTranslation.TranslateTextOnIndex(102);
				ButtonOK.SetActive (true);
			}
			print ("Reconnected to Game");
		}
		else
		{

		}
    }


	void CheckBackButton()
	{
			ButtonBack.SetActive (true);
	}

	/// <summary>
	/// Picks the level for both sides, capped by the opponent's level count. With an opponent at
	/// 18, Random.Range(11, 19) gives 11 to 18. The clamps that follow keep any result within 11 to
	/// 25.
	/// </summary>
	void SendLevelIndex()
	{
        if (OpponentsMaxLevels < MaxMultiplayerLevels) {
            AnalyticsManager.LogEvent_GA ("Multiplayer", "MatchMaking_Compromised", "Opponent_Has_" + OpponentsMaxLevels.ToString () + "_Levels");
            LevelIndex = Random.Range (MinMultiplayerLevels, OpponentsMaxLevels + 1);		
        } else {
            LevelIndex = Random.Range (MinMultiplayerLevels, MaxMultiplayerLevels + 1);
        }


		if (LevelIndex > MaxMultiplayerLevels) 
		{
			LevelIndex = MaxMultiplayerLevels;
		}
		if (LevelIndex < MinMultiplayerLevels) 
		{
			LevelIndex = MinMultiplayerLevels;
		}

		PlayerPrefs.SetInt ("Selected_Level", LevelIndex);
		PlayerPrefs.Save ();
		// The index is sent twice, 0.2 seconds apart. SyncLevelIndex only writes the same
		// preference, so a second arrival leaves the same value.
		GetComponent<PhotonView> ().RPC ("SyncLevelIndex" , PhotonTargets.Others,LevelIndex);
		Invoke ("SendLevelIndexAgain" , 0.2f);
	}

	void SendLevelIndexAgain()
	{
		GetComponent<PhotonView> ().RPC ("SyncLevelIndex" , PhotonTargets.Others,LevelIndex);
	}

	[PunRPC]
	void SyncLevelIndex(int lvlIndex)
	{
			PlayerPrefs.SetInt ("Selected_Level", lvlIndex);
			PlayerPrefs.Save ();			
	}


    /// <summary>
    /// Photon calls this on the waiting side, and StartBotMatch calls it with null. While waiting,
    /// it hides the room, sends this side's details and schedules StartGameNow. During play, it
    /// ends Update's disconnect countdown.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer P)
    {
        print("Opponent connected");
		if (Status == MultiplayerStatus.WaitingForOpponent) 
		{
			ImMatchMaking.gameObject.SetActive (false);
			isFindingOpponent = false;
			isWaitingForBot = false;
			T_Status.text = DynamicTranslation.TranslateTextOnIndex(103);
			Status = MultiplayerStatus.Loading;
			PhotonNetwork.room.IsVisible = false;
			LogManager.AddLog ("Opponent Connected. Starting Game");
			ButtonBack.SetActive(false);
			SendPlayerDetailToOpponent ();
			Invoke ("StartGameNow", 4);
		}
		else if (Status == MultiplayerStatus.Playing)
		{
			IsOpponentConnected = true;
			if(UM)
			{
				UM.CG_ProfileOpponent.alpha = 1;
				UM.CrossSign.SetActive(false);
			}
		}
    }

    /// <summary>
    /// While loading, the match is abandoned and the room is left. During play, the countdown from
    /// DisconnectTime starts, and the opponent's profile is dimmed.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer P)
    {
        print("Player Disconnected");
		// StopTimer sets IsWaitingRematch to false and CurrentT to 0.
		StopTimer ();

		if (Status == MultiplayerStatus.Loading) 
		{
			WhenPlayerDisconnectedWhileLoading ();
		}
		else if (Status == MultiplayerStatus.Playing)
		{
			if(UM)
			{
				UM.CG_ProfileOpponent.alpha = 0.4f;
				UM.CrossSign.SetActive(true);
			}
			IsOpponentConnected = false;
			TDisCon = DisconnectTime;
		} 

		isPlayerReadyForRematch = false;
		isOpponentReadyForRematch = false;
    }


	/// <summary>
	/// Clears the room identity and both rematch flags. The room is closed before it is left, so no
	/// one else can join it. Photon then calls OnLeftRoom. When there is no room to leave and the
	/// call comes from the disconnect popup, only Status returns to the lobby.
	/// </summary>
	public void LeaveRoomManually(bool isFromDisconnectPopup = false)
	{
		CurrentRoomName = string.Empty;
        CurrentPlayerID = string.Empty;
		isMaster = false;
		isOpponentReadyForRematch = false;
	    isPlayerReadyForRematch = false;

		if (PhotonNetwork.inRoom) 
		{
			PhotonNetwork.room.IsOpen = false;
            PhotonNetwork.LeaveRoom();
		}
		else if (isFromDisconnectPopup && PhotonNetwork.connected) 
		{
			Status = MultiplayerStatus.ReadyInLobby;
		}
	}


	public void WhenPlayerDisconnectedWhileLoading()
	{
		// Setting WaitingForOpponent first means the pending StartGameNow does nothing. OnLeftRoom
		// then resets the status to ReadyInLobby or NotConnected.
		Status = MultiplayerStatus.WaitingForOpponent;
		PopupPlayerDis.SetActive (true);
		ResetOpponentDetails ();
        LeaveRoomManually(false);
	}

	public void PlayerDisconnectPopupOK()
	{
		T_Status.text = DynamicTranslation.TranslateTextOnIndex(105);
		PopupPlayerDis.SetActive (false);
		LeaveRoomManually(true);

		// Returns to level 1 only when the active scene's build index is 4.
		if (SceneManager.GetActiveScene ().buildIndex == 4) 
		{
			FindObjectOfType<Loading_Manager> ().Load_Level (1, 1f, false, false);
		}
	}

	void OnLeftRoom()
	{
		print ("room left");
		// During play the Playing status is kept, so OnReConnected can rejoin CurrentRoomName.
		// This is the name saved before LeaveRoomManually clears it. A bot match goes on outside
		// the room.
		if (Status != MultiplayerStatus.Playing && !isBotPlaying) 
		{
			if (PhotonNetwork.connected) 
			{
				Status = MultiplayerStatus.ReadyInLobby;
			} else 
			{
				Status = MultiplayerStatus.NotConnected;
			}
		}
	}


	/// <summary>
	/// Photon calls this after leaving a room. When the leave came from the back button, it closes
	/// the matchmaking screen and cancels the six-second fallback in CheckForBack.
	/// </summary>
	public void OnConnectedToMaster()
	{
		print ("Connected to Master");
        if (isBackButton)
        {
            isBackButton = false;
            LoadingLeave.SetActive(false);
            ScreenMatchMaking.SetActive(false);
            Status = MultiplayerStatus.ReadyInLobby;
            isFindingOpponent = false;
            ImMatchMaking.gameObject.SetActive(false);
            T_Status.text = string.Empty;
            CancelInvoke("CheckForBack");
        }
	}

	/// <summary>
	/// Leaving a room finishes in OnConnectedToMaster. CheckForBack, six seconds later, does the
	/// same reset if that callback has not hidden LoadingLeave. When not in a room, the screen
	/// closes at once, but LoadingLeave stays on until one of those two runs.
	/// </summary>
	public void OnClickBack()
	{
        Invoke ("CheckForBack", 6);
        ButtonBack.SetActive(false);
		isFindingOpponent = false;
        isBackButton = true;
        LoadingLeave.SetActive(true);
		if (PhotonNetwork.inRoom) 
		{
			LeaveRoomManually (false);
		} 
		else 
		{
			ScreenMatchMaking.SetActive (false);
			Status = MultiplayerStatus.ReadyInLobby;
			ImMatchMaking.gameObject.SetActive (false);
			T_Status.text = string.Empty;
		}


		AnalyticsManager.LogEvent_GA ("Multiplayer", "Back_Button", "Clicked");
	}

    /// <summary>
    /// Fallback for OnClickBack. It runs the same reset as OnConnectedToMaster, but only while
    /// LoadingLeave is still showing.
    /// </summary>
    void CheckForBack()
    {
        if (LoadingLeave.activeSelf)
        {
            isBackButton = false;
            LoadingLeave.SetActive(false);
            ScreenMatchMaking.SetActive(false);
            Status = MultiplayerStatus.ReadyInLobby;
            isFindingOpponent = false;
            ImMatchMaking.gameObject.SetActive(false);
            T_Status.text = string.Empty;
        }
    }

	#region PlayerDetails Setter

	public void SetPlayerDetails(string Name,string ImageURL)
	{
		Name_Player = Name;
		URL_Player = ImageURL;
		T_PlayerName.text = Name_Player;
	}
	public void SetPlayerPic(Sprite S)
	{
		S_Player = S;
		Im_Player.sprite = S;
	}

	/// <summary>
	/// Shows the opponent's name at once and a random profile picture after 0.3 to 1 second. The
	/// URL is only stored here.
	/// </summary>
	public void SetOpponentDetails(string Name = "",string ImageURL="")
	{
		Name_Opponent = Name;
		URL_Opponent = ImageURL;
		T_OpponentName.text = Name_Opponent;
        Invoke("SetRandomPicForOpponent",Random.Range(0.3f,1));
	}

    void SetRandomPicForOpponent()
    {
        SetOpponentPic(ProfilePics[Random.Range(0,ProfilePics.Length)]);
    }

	public void SetOpponentPic(Sprite S)
	{
		S_Opponent = S;
		Im_Opponent.sprite = S;
	}

	/// <summary>
	/// Downloads URL_Opponent and turns the whole texture into a sprite with a bottom-left pivot.
	/// On an error, the current picture stays.
	/// </summary>
	IEnumerator GetOpponentImage()
	{
		WWW w = new WWW (URL_Opponent);
		yield return w;
		if (!string.IsNullOrEmpty (w.error))
		{

		}
		else
		{
			Sprite S = Sprite.Create (w.texture, new Rect (0, 0, w.texture.width,w.texture.height), new Vector2 (0, 0));
			SetOpponentPic (S);
		}
	}

	/// <summary>
	/// Restores the default name and picture on screen. Name_Opponent and URL_Opponent keep their
	/// old values.
	/// </summary>
	void ResetOpponentDetails()
	{
		T_OpponentName.text = N_Default;
		S_Opponent = S_Default;
		Im_Opponent.sprite = S_Opponent;
	}

	#endregion

	#region DataSync


	public void SendPlayerDetailToOpponent()
	{
		// Sends name, URL, this side's top level and the stored flag, which defaults to 0. The
		// receiver's OnOpponentDetailReceived handles them.
		GetComponent<PhotonView> ().RPC ("OnOpponentDetailReceived", PhotonTargets.Others, Name_Player,URL_Player,MaxMultiplayerLevels,PlayerPrefs.GetInt("Selected_Flag",0));
	}

	[PunRPC]
	void OnOpponentDetailReceived(string name,string url,int MaxLvls,int OpponentFlag)
	{
        OpponentsMaxLevels = MaxLvls;
		SetOpponentDetails (name,url);
        PlayerPrefs.SetInt("OpponentFlag",OpponentFlag);
        PlayerPrefs.Save();
		// Only the master picks the level, so the two sides never send competing indices.
		if (isMaster) 
		{			
			SendLevelIndex ();
		}
	}

	/// <summary>
	/// Chat messages travel as an index, which ChatManager turns into the shown message.
	/// </summary>
	public void SendChatMessage(int indx)
	{
		GetComponent<PhotonView>().RPC("OnOpponentMessageReceived" ,PhotonTargets.Others , indx);
	}

	[PunRPC]
	void OnOpponentMessageReceived(int indx)
	{
		if (CM) 
		{
			CM.ShowOpponentMessage (indx);
		}
	}

	public void SendLevelLoadAcknowledgement()
	{
		// A bot has its level loaded at once.
		if (isBotPlaying)
			OnOpponentsLevelLoaded (true);
		else
			GetComponent<PhotonView> ().RPC ("OnOpponentsLevelLoaded" , PhotonTargets.Others , true);
	}

	[PunRPC]
	void OnOpponentsLevelLoaded(bool B)
	{
		LM.OnOpponentLevelLoaded ();
	}

	/// <summary>
	/// Outcomes are sent mirrored: a win here tells the other side it lost, and a loss here tells
	/// it that it won. The int i passes through unchanged.
	/// </summary>
	public void Global_I_Won(int i)
	{

        GetComponent<PhotonView> ().RPC ("TellToOpponent_He_Lost" , PhotonTargets.Others , i);
	}

	public void Global_I_Lost(int i)
	{
		GetComponent<PhotonView> ().RPC ("TellToOpponent_He_Won" ,PhotonTargets.Others , i);
	}

	[PunRPC]
	void TellToOpponent_He_Won(int i)
	{
		if(UM)
		{
			UM.Open_Panel_Level_Completed(i , false);
		}
	}

	[PunRPC]
	void TellToOpponent_He_Lost(int i)
	{
		if(UM)
		{
			UM.Open_Panel_Level_Failed(i , false);
		}
	}

	/// <summary>
	/// A bot accepts by itself after RematchRespondTime seconds, by running the accept handler
	/// locally. The RPC is still sent.
	/// </summary>
	public void OnRematch_Requesting()
	{
		GetComponent<PhotonView> ().RPC ("OnRematchRequestedByOpponent",PhotonTargets.Others);				
		AnalyticsManager.LogEvent_GA ("Multiplayer", "Rematch", "Requesting");
		if (isBotPlaying)
		{
			Invoke ("OnRematchAcceptedByOpponent", RematchRespondTime);
		}
    }

	public void OnRematch_Accepting()
	{
		GetComponent<PhotonView> ().RPC ("OnRematchAcceptedByOpponent",PhotonTargets.Others);
		AnalyticsManager.LogEvent_GA ("Multiplayer", "Rematch", "Accepting");
	}

	/// <summary>
	/// Marks the opponent ready and shows the request on the rematch button's status text.
	/// </summary>
	[PunRPC]
	void OnRematchRequestedByOpponent()
	{
		isOpponentReadyForRematch = true;
		UM.RB.T_Status.text = "Opponent Requesting";
		UM.RB.SS.enabled = true;
	}

	[PunRPC]
	void OnRematchAcceptedByOpponent()
	{
		UM.OnRematch_Multiplayer ();
	}

	/// <summary>
	/// Part of the rejoin handshake. The other side's OnStatusRequestedByOpponent replies with the
	/// asking side's own result.
	/// </summary>
	void AskOpponentForStatus()
	{
		GetComponent<PhotonView> ().RPC ("OnStatusRequestedByOpponent" , PhotonTargets.Others);
	}

	[PunRPC]
	void OnStatusRequestedByOpponent()
	{
		string S = string.Empty;
		if (Status == MultiplayerStatus.Playing)
		{
			S = "playing";
		}
		else if (Status == MultiplayerStatus.InResult) 
		{
			if (UM)
			{
				// The reply describes the asker's result. If this side shows the win header, it
				// sends "lose", and the asker opens its failed panel. An empty reply, when neither
				// playing nor in results or when UM is missing, reads on the asker's side as the
				// opponent having left.
				if (UM.HeaderWin.activeSelf) {
					S = "lose";
				} else {
						S = "win";
				}
			}
		}

		GetComponent<PhotonView> ().RPC ("OnOpponentStatusReceived" , PhotonTargets.Others ,S);
	}

	[PunRPC]
	void OnOpponentStatusReceived(string S)
	{
		if (S == "win") 
		{
			OverlayRematch.SetActive (false);
			TellToOpponent_He_Won (1);
			AnalyticsManager.LogEvent_GA ("Multiplayer", "Reconnected_To_Game", "Opponent_Won");
		} 
		else if (S == "lose")
		{
			OverlayRematch.SetActive (false);
			TellToOpponent_He_Lost (0);
			AnalyticsManager.LogEvent_GA ("Multiplayer", "Reconnected_To_Game", "Player_Won");
		}
		else if (S == "playing")
		{
			OverlayRematch.SetActive (false);
			AnalyticsManager.LogEvent_GA ("Multiplayer", "Reconnected_To_Game", "Game_Resume");
		} 
		else 
		{
			AnalyticsManager.LogEvent_GA ("Multiplayer", "Reconnected_To_Game", "Opponent_Left_TheRoom");

			T_Title.text = DynamicTranslation.TranslateTextOnIndex(101);
			T_Rematch.text = DynamicTranslation.TranslateTextOnIndex(114);
			ButtonOK.SetActive (true);
			LeaveRoomManually (false);
		}
	}

	/// <summary>
	/// The quit RPC goes out first. The room is left 0.2 seconds later, after the RPC has been
	/// sent. The opponent is shown the win with 2.
	/// </summary>
	public void I_AmQuittingTheGame()
	{
		GetComponent<PhotonView> ().RPC ("OnOpponentQuitTheGame" , PhotonTargets.Others);

		Invoke ("LeaveRoomAfterQuit" ,0.2f);
	}

	void LeaveRoomAfterQuit()
	{
		LeaveRoomManually (false);
	}

	[PunRPC]
	void OnOpponentQuitTheGame()
	{		
		TellToOpponent_He_Won (2);
	}


	#endregion

	#region Some Changes

	/// <summary>
	/// StartTimer arms the rematch wait with RematchMaxWaitTime seconds, and StopTimer disarms it.
	/// </summary>
	void StartTimer()
	{
		IsWaitingRematch = true;
		CurrentT = RematchMaxWaitTime;
	}

	void StopTimer()
	{
		IsWaitingRematch = false;
		CurrentT = 0;
	}

	#endregion



	#region Connection

	/// <summary>
	/// LoadingOverlay stays visible until the check below succeeds or fails.
	/// </summary>
	void CheckConnection_ForMatchMaking()
	{
		LoadingOverlay.SetActive (true);
		StartCoroutine (CheckForInternet_WhileMatchMaking ());
	}

	/// <summary>
	/// Any download error counts as no internet and shows the connection popup after 0.5 seconds.
	/// On success, the matchmaking step is scheduled through Invoke with no delay rather than
	/// called directly.
	/// </summary>
	IEnumerator CheckForInternet_WhileMatchMaking()
	{
		WWW w = new WWW("http://www.google.com");
		yield return w;
		if (!string.IsNullOrEmpty (w.error)) 
		{
			Invoke ("OnConnectionNotAvailable", 0.5f);
		} 
		else 
		{
                Loading_2.SetActive(false);
				Invoke ("OnConnectionChecked_ForMatchmaking", 0);
		}
	}

	/// <summary>
	/// Closes matchmaking and its overlays, leaving only the connection popup.
	/// </summary>
	void OnConnectionNotAvailable()
	{
        Loading_2.SetActive(false);
		PopupConnection.SetActive (true);
		ScreenMatchMaking.SetActive (false);
		LoadingOverlay.SetActive (false);
	}

	#endregion

	#region CoinSystem

	/// <summary>
	/// Hides the collectible with the same ID on this side, so a coin taken by one player
	/// disappears for both. The check skips slots whose object is missing or destroyed.
	/// </summary>
	[PunRPC]
	public void OpponentGotCoins(int Val , int ID)
	{
		if (UM) 
		{
			UM.TA_Text.StartAnimationNow ("Opponent collected "+Val.ToString()+" coins");
			if(UM.CurrentCollectibles[ID])
			{
				UM.CurrentCollectibles [ID].SetActive (false);
			}
		}

	}

	/// <summary>
	/// Tells the other side first, then adds the value to this side's bonus and animates it.
	/// </summary>
	public void PlayerGotCoins(int Val , int ID)
	{		
		GetComponent<PhotonView> ().RPC ("OpponentGotCoins" , PhotonTargets.Others , Val , ID);
		if (UM) 
		{
			UM.BonusCollected += Val;
			UM.TA_Coins.StartAnimationNow ("+"+Val.ToString ());
		}
    }
    #endregion

}
