/*
 * Hands out a recorded bot game for the level: a random entry of Bots the first time, then the
 * next one in order, wrapping to 0. The last index is kept in PlayerPrefs under a per-level key.
 */
using UnityEngine;

public class BotGameplayList : MonoBehaviour {
    public BotGamePlay[] Bots;
    public int LevelNumber;
    private int CurrentIndex;
    public BotGamePlay GiveBotGamePlay()
    {
        if (PlayerPrefs.HasKey("BotLevel_" + LevelNumber))
        {
            CurrentIndex = PlayerPrefs.GetInt("BotLevel_" + LevelNumber);
            CurrentIndex++;
            if (CurrentIndex >= Bots.Length)
            {
                CurrentIndex = 0;
            }
            PlayerPrefs.SetInt("BotLevel_" + LevelNumber, CurrentIndex);
            PlayerPrefs.Save();
            return Bots[CurrentIndex];
        }
        else
        {
            CurrentIndex = Random.Range(0, Bots.Length);
            PlayerPrefs.SetInt("BotLevel_" + LevelNumber, CurrentIndex);
            PlayerPrefs.Save();
            return Bots[CurrentIndex];
        }
    }
}
