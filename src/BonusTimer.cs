/*
 * Controls a bonus-level button that unlocks after enough played levels and then runs a cooldown.
 * The next-available time is saved as text. CheckBonusLevelStatus runs on enable, on focus change
 * and after a new timer is set; it compares that time with now and either marks the bonus active
 * or loads the remaining hours, minutes and seconds. Update counts that remainder down each frame
 * and sets the button, label and timer display from the lock icon and the active flag.
 */
using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.UI;

public class BonusTimer : MonoBehaviour
{
    public float WaitingMinutes;

    public DateTime DT_Current;
    public DateTime DT_NextBonus;

    public bool IsBonusActive;
    public string Difference;

    public string[] DiffArray;

    public int Remaining_Hours, Remaining_Minutes;
    public float Remaining_Seconds;

    public Button ButtonBonusLevel;
    public Text T_BonusLevel;
    public Text T_Timer;
    public GameObject TimerObj;

    public GameObject IconLock;

    void OnEnable()
    {
        CheckBonusLevelStatus();
    }

    void Update()
    {
        if (!IsBonusActive)
        {
            // While the lock icon shows, the button stays interactable but its label is only a
            // dash.
            if (IconLock.activeSelf)
            {
                ButtonBonusLevel.interactable = true;
                T_BonusLevel.text = "-";
                TimerObj.SetActive(false);
            }
            else
            {
                ButtonBonusLevel.interactable = false;
                T_BonusLevel.text = DynamicTranslation.TranslateTextOnIndex(236);
                TimerObj.SetActive(true);

                // Counts down seconds, borrowing a minute each time seconds run out while minutes or
                // hours are left, and borrowing an hour when minutes run out.
                if (Remaining_Seconds > 0 || Remaining_Hours > 0 || Remaining_Minutes > 0)
                {
                    Remaining_Seconds -= Time.deltaTime;

                    if (Remaining_Seconds <= 0 && (Remaining_Minutes > 0 || Remaining_Hours > 0))
                    {
                        // Seconds restart at 60 rather than 59, so a borrow briefly shows 60, e.g.
                        // 0:01:00 becomes 0:00:60.
                        Remaining_Seconds = 60;
                        Remaining_Minutes--;

                        if (Remaining_Minutes < 0)
                        {
                            Remaining_Minutes = 59;

                            Remaining_Hours--;
                        }
                    }
                    T_Timer.text = SimplifyNumber.Simplify(Remaining_Hours) + " : " + SimplifyNumber.Simplify(Remaining_Minutes) + " : " + SimplifyNumber.Simplify((int)Remaining_Seconds);
                }
                else
                {
                    // Reached once hours and minutes are zero and seconds are at or below zero;
                    // the next frame shows the button as open.
                    IsBonusActive = true;
                }
            }
        }
        else
        {
            TimerObj.SetActive(false);
            ButtonBonusLevel.interactable = true;
            T_BonusLevel.text = DynamicTranslation.TranslateTextOnIndex(237);
        }
    }

    public void SetTimerForNextBonus()
    {
        IsBonusActive = false;
        // Stores the time WaitingMinutes from now as text; clearing IsBonusActive first lets the
        // status check below read it.
        PlayerPrefs.SetString("NextBonus", DateTime.Now.AddMinutes(WaitingMinutes).ToString());
        PlayerPrefs.Save();
        CheckBonusLevelStatus();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        CheckBonusLevelStatus();
    }

    void CheckBonusLevelStatus()
    {
        // Once the bonus is active, the saved time is not read again until SetTimerForNextBonus
        // clears the flag.
        if (!IsBonusActive)
        {
            // Unlocks after four recorded plays; a missing key counts as one, so a fresh install
            // stays locked.
            if (PlayerPrefs.GetInt("Levels_Played", 1) >= 4)
            {
                IconLock.SetActive(false);
                DT_Current = DateTime.Now;

                // With no saved time, or an empty one, no cooldown is running and the bonus counts
                // as active.
                if (PlayerPrefs.HasKey("NextBonus"))
                {
                    if (PlayerPrefs.GetString("NextBonus").Length > 0)
                    {
                        DT_NextBonus = DateTime.Parse(PlayerPrefs.GetString("NextBonus"));

                        Difference = (DT_NextBonus - DT_Current).ToString();

                        // A span's text starts with a minus sign when it is negative, that is,
                        // when the saved time has passed.
                        if (Difference.Contains("-"))
                        {
                            IsBonusActive = true;
                        }
                        else
                        {
                            // Remaining time of 1:05:30 gives hours 1, minutes 5, seconds 30; a
                            // span of a day or more adds a "d." prefix to the hours field, so the
                            // hours come from the whole span.
                            DiffArray = Difference.Split(':');

                            Remaining_Hours = (int)(DT_NextBonus - DT_Current).TotalHours;
                            Remaining_Minutes = int.Parse(DiffArray[1]);
                            Remaining_Seconds = float.Parse(DiffArray[2], CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        IsBonusActive = true;
                    }
                }
                else
                {
                    IsBonusActive = true;
                }
            }
            else
            {
                IsBonusActive = false;
                IconLock.SetActive(true);
                T_BonusLevel.text = "-";
            }
        }
    }

    int GiveSeconds(int Hours, int Minutes, int seconds)
    {
        return Hours * 60 * 60 +  Minutes * 60 + seconds;
    }
}
