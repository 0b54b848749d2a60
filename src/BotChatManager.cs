/*
 * Drives a bot's chat through ChatManager.ShowOpponentMessage. A self-rescheduling timer may send
 * an opponent message, and each player message may get a delayed canned reply. Every choice is a
 * cursor kept in PlayerPrefs. Each cursor is read, advanced by one, wrapped to zero at its array's
 * length and saved, so the bot's pattern continues across sessions instead of restarting.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotChatManager : MonoBehaviour
{
    public bool[] WillRequest;
    public bool[] WillRespond;
    public int[] DelaysRequest;
    public int[] DelaysResponse;
    public int[] RequestChatIndex;
    public int[] ResponseChatIndex;
    public int CurrentRequest;
    public int CurrentRequestDelay;
    public int CurrentResponseDelay;
    public int CurrentWillRequest;
    public int CurrentWillRespond;
    public ChatManager CM;
    public int PlayerMsgIndex;


    // Use this for initialization
    void Start()
    {
        SetRequestTimer();
        if (!PlayerPrefs.HasKey("BotWillRespond"))
        {
            PlayerPrefs.SetInt("BotWillRespond", Random.Range(0, WillRespond.Length));
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("BotChatIndex"))
        {
            PlayerPrefs.SetInt("BotChatIndex", Random.Range(0, RequestChatIndex.Length));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Waits the next delay in DelaysRequest, in whole seconds. The stored key holds the last used
    /// index, so with no key and three delays the first wait uses index 1, then 2, then 0.
    /// </summary>
    void SetRequestTimer()
    {
        CurrentRequestDelay = PlayerPrefs.GetInt("BotRequestDelay", 0);
        CurrentRequestDelay++;
        if (CurrentRequestDelay >= DelaysRequest.Length)
        {
            CurrentRequestDelay = 0;
        }
        PlayerPrefs.SetInt("BotRequestDelay", CurrentRequestDelay);
        PlayerPrefs.Save();
        Invoke("CheckForRequestNow", DelaysRequest[CurrentRequestDelay]);
    }

    /// <summary>
    /// Runs without end: whether or not WillRequest lets this tick send a message, it finishes by
    /// arming the next timer.
    /// </summary>
    void CheckForRequestNow()
    {
        CurrentWillRequest = PlayerPrefs.GetInt("BotWillRequest", 0);
        CurrentWillRequest++;
        if (CurrentWillRequest >= WillRequest.Length)
        {
            CurrentWillRequest = 0;
        }
        PlayerPrefs.SetInt("BotWillRequest", CurrentWillRequest);
        PlayerPrefs.Save();
        if (WillRequest[CurrentWillRequest])
        {

            //Send Next Request
            CurrentRequest = PlayerPrefs.GetInt("BotChatIndex", 0);
            CurrentRequest++;
            if (CurrentRequest >= RequestChatIndex.Length)
            {
                CurrentRequest = 0;
            }
            // Not saved here; the SetRequestTimer call below saves all PlayerPrefs.
            PlayerPrefs.SetInt("BotChatIndex", CurrentRequest);

            CM.ShowOpponentMessage(RequestChatIndex[CurrentRequest]);
        }
        SetRequestTimer();
    }

    /// <summary>
    /// Index is the player's message index and also picks the reply from ResponseChatIndex, so that
    /// array is read by message, not by a cursor. The WillRespond cursor decides whether to answer,
    /// and DelaysResponse decides how many seconds to wait.
    /// </summary>
    public void OnPlayerMessageArrived(int Index)
    {
        PlayerMsgIndex = Index;
        CurrentWillRespond = PlayerPrefs.GetInt("BotWillRespond", 0);
        CurrentWillRespond++;
        if (CurrentWillRespond >= WillRespond.Length)
        {
            CurrentWillRespond = 0;
        }
        PlayerPrefs.SetInt("BotWillRespond", CurrentWillRespond);
        PlayerPrefs.Save();
        if (WillRespond[CurrentWillRespond])
        {
            //Send Reply
            CurrentResponseDelay = PlayerPrefs.GetInt("BotResponseDelay", 0);
            CurrentResponseDelay++;
            if (CurrentResponseDelay >= DelaysResponse.Length)
            {
                CurrentResponseDelay = 0;
            }
            PlayerPrefs.SetInt("BotResponseDelay", CurrentResponseDelay);
            PlayerPrefs.Save();
            Invoke("SendReplyToPlayer", DelaysResponse[CurrentResponseDelay]);

        }

    }

    void SendReplyToPlayer()
    {
        CM.ShowOpponentMessage(ResponseChatIndex[PlayerMsgIndex]);
    }
}
