/*
 * Adds 300 to the stored Credits and sets the MultiplayerAchievement flag every time this
 * component starts.
 */
using UnityEngine;

public class UnlockMultiplayer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("Credits", PlayerPrefs.GetInt("Credits", 0) + 300);
        PlayerPrefs.SetInt("MultiplayerAchievement", 1);
        PlayerPrefs.Save();
    }

}
