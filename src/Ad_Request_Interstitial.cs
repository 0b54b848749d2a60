/*
 * At scene start, once at least five levels are recorded as played, chooses and requests an
 * interstitial ad through the shared Ad_Interstitial instance.
 */
using UnityEngine;

public class Ad_Request_Interstitial : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("Levels_Played", 0) >= 5)
        {
            // A saved GameType of 0 selects the arcade ad; any other value selects the multiplayer
            // ad.
            if (PlayerPrefs.GetInt("GameType", 0) == 0)
            {
                Ad_Interstitial.instance.InterstitialType = Ad_Interstitial.Interstitial_Type.ArcadeInterstitial;
                Ad_Interstitial.instance.RequestInterstitial_Arcade();
            }
            else
            {
                Ad_Interstitial.instance.InterstitialType = Ad_Interstitial.Interstitial_Type.MultiplayerInterstitial;
                Ad_Interstitial.instance.RequestInterstitial_Multiplayer();
            }
        }
    }
}
