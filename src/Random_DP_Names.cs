/*
 * Picks a profile index: random below TotalDPs the first time, then the next one on each call,
 * wrapping to 0, with the last value kept in PlayerPrefs. TotalDPs is separate from the arrays'
 * lengths.
 */
using UnityEngine;

public class Random_DP_Names : MonoBehaviour
{
    public Sprite[] ProfilePics;
    public string[] Names;
    private int CurrentDP;
    public int TotalDPs = 100;




    public int GiveNextPicIndex()
    {
      if(  PlayerPrefs.HasKey("CurrentDP"))
        {
            CurrentDP =PlayerPrefs.GetInt("CurrentDP",0);

            CurrentDP++;

            if (CurrentDP >= TotalDPs)
            {
                CurrentDP = 0;
            }
             
        }else
        {
            CurrentDP = Random.Range(0, TotalDPs);
           
        }
        PlayerPrefs.SetInt("CurrentDP", CurrentDP);
        PlayerPrefs.Save();
        return CurrentDP;
    }
}
