/*
 * Greys out the rematch button (alpha 0.6, not interactable) when an online rematch is not
 * possible. On enable this happens unless a bot game is running or the client is connected in a
 * room with at least two players. It also happens on a Photon disconnect, and when the opponent
 * leaves, which also stops the shine and shows a status text. ReEnableMe restores the button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RematchButton : MonoBehaviour
{
    public CanvasGroup CG;
    public float Duration;
    public Text Tex;
    public ShineScript SS;
    public Text T_Status;
    // Use this for initialization
    void OnEnable()
    {
        // A bot match is played outside any room and a bot can always rematch.
        if (PhotonMultiplayerManager.isBotPlaying)
        {
            return;
        }
        if (!PhotonNetwork.connected)
        {
            DisableMe();
            return;
        }
        if (!PhotonNetwork.inRoom)
        {
            DisableMe();
            return;
        }
        if (PhotonNetwork.room.PlayerCount < 2)
        {
            DisableMe();
            return;
        }
        
    }
    void Start()
    {
        Tex.text = DynamicTranslation.TranslateTextOnIndex(203);
    }

    void OnDisconnectedFromPhoton()
    {
        DisableMe();
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer P)
    {
        SS.enabled = false;
        T_Status.text = "Opponent Disconnected";
        DisableMe();
    }


    public void DisableMe()
    {
        CG.alpha = 0.6f;
        CG.interactable = false;
    }

    public void ReEnableMe()
    {
        CG.alpha = 1;
        CG.interactable = true;

    }


}
