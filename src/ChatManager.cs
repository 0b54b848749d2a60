/*
 * Shows canned chat messages, taken from ChatList, for the local player and the opponent. Each
 * side has its own canvas group, which appears at full alpha and then fades out. Awake finds the
 * multiplayer manager in the scene and registers itself on it, so that manager can reach
 * ShowOpponentMessage. Sending a message hides the chat panel, passes the index to the bot or over
 * the network, and shows the same text locally. Update counts down each message's remaining
 * seconds and, once a timer reaches zero, fades that group toward zero at FadeSpeed per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatManager : MonoBehaviour
{
    public float FadeSpeed;
    public PhotonMultiplayerManager PMM;
    public Text T_PlayerMessage, T_OpponentMessage;
    public CanvasGroup CG_PlayerMessage, CG_OpponentMessage;
    public bool IsPlayerMessage, IsOpponentMessage;
    /// <summary>
    /// The CurDuration fields hold the seconds left. The MsgDuration fields set how long a new
    /// message stays fully visible before it starts to fade.
    /// </summary>
    public float CurDurationPlayer, CurDurationOpponent, MsgDurationPlayer, MsgDurationOpponent;
    public GameObject PanelChat;
    public Text T_PlayerName, T_OpponentName;
    public Image I_AvatarPlayer, I_Avatar_Opponnet;
    public Text[] ChatList;
    public BotChatManager BCM;

    void Awake()
    {
        PanelChat.SetActive(false);
        PMM = FindObjectOfType<PhotonMultiplayerManager>();
        PMM.CM = this;


        // Names and avatars are copied from the multiplayer manager only when GameType is 1.
        if(PlayerPrefs.GetInt("GameType", 0) == 1)
        {
            SetPlayersProfiles();
        }


        CG_OpponentMessage.alpha = 0;
        CG_PlayerMessage.alpha = 0;
        PanelChat.SetActive(false);

        // The bot chats only in a bot match.
        if (BCM)
            BCM.enabled = PhotonMultiplayerManager.isBotPlaying && PlayerPrefs.GetInt("GameType", 0) == 1;
    }


    public void OnChatButtonClick()
    {
        PanelChat.SetActive(true);
    }


    public void OnChatCloseClick()
    {
        PanelChat.SetActive(false);
    }


    public void ShowOpponentMessage(int indx)
    {
        IsOpponentMessage = true;
        // The text is looked up by index in this client's ChatList, so an index outside its range
        // throws.
        T_OpponentMessage.text = ChatList[indx].text;
        CurDurationOpponent = MsgDurationOpponent;
        CG_OpponentMessage.alpha = 1.0f;
    }



    void ShowPlayerMessage(int Indx)
    {
        IsPlayerMessage = true;
        T_PlayerMessage.text = ChatList[Indx].text;
        CurDurationPlayer = MsgDurationPlayer;
        CG_PlayerMessage.alpha = 1.0f;
        AnalyticsManager.LogEvent_GA("Multiplayer", "Chat_Message", "Message_" + SimplifyNumber.Simplify(Indx));
    }


    public void SendMessageToOpponent(int Indx)
    {
        PanelChat.SetActive(false);
        // In a bot match the index goes to the bot chat manager instead of over the network.
        if (PhotonMultiplayerManager.isBotPlaying)
            BCM.OnPlayerMessageArrived(Indx);
        else
            PMM.SendChatMessage(Indx);
        ShowPlayerMessage(Indx);
    }
    // Update is called once per frame
    void Update()
    {
        // Example: with MsgDurationPlayer 3, the player's message stays at alpha 1 for about three
        // seconds and then fades at FadeSpeed per second. A new message resets both the timer and
        // the alpha.
        if (CurDurationPlayer > 0)
        {
            CurDurationPlayer -= Time.deltaTime;
            IsPlayerMessage = true;
        }
        else
        {
            IsPlayerMessage = false;
        }

        if (CurDurationOpponent > 0)
        {
            CurDurationOpponent -= Time.deltaTime;
            IsOpponentMessage = true;
        }
        else
        {
            IsOpponentMessage = false;
        }

        if (!IsPlayerMessage)
        {
            if (CG_PlayerMessage.alpha > 0)
                CG_PlayerMessage.alpha = Mathf.MoveTowards(CG_PlayerMessage.alpha, 0, FadeSpeed * Time.deltaTime);
        }

        if (!IsOpponentMessage)
        {
            if (CG_OpponentMessage.alpha > 0)
                CG_OpponentMessage.alpha = Mathf.MoveTowards(CG_OpponentMessage.alpha, 0, FadeSpeed * Time.deltaTime);
        }
    }


    void SetPlayersProfiles()
    {
        T_PlayerName.text = PMM.Name_Player;
        T_OpponentName.text = PMM.Name_Opponent;
        I_AvatarPlayer.sprite = PMM.S_Player;
        I_Avatar_Opponnet.sprite = PMM.S_Opponent;
    }
}
