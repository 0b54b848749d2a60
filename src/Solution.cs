/*
 * Audits saved progress once: after 245 recorded levels, it confirms each level has a best shot
 * and trims the played count at the first gap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;
#pragma warning disable 108, 114

public class Solution : MonoBehaviour {
	/// <summary>
	/// One-based level index, advanced by each recursive step.
	/// </summary>
	private int counter = 1;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("Levels_Played", 0) >= 245 && PlayerPrefs.GetInt("CountingProcess", 0) == 0)
        {
                CheckForSolution();
        }
    }

	private void CheckForSolution()
	{
		if (PlayerPrefs.GetInt("CountingProcess", 0) == 0)
		{
			if (PlayerPrefs.GetInt("Best_Shots_" + counter, 0) > 0)
			{
				counter++;
				if (counter <= 245)
				{
					CheckForSolution();
				}
				else
				{
					PlayerPrefs.SetInt("CountingProcess", 1);
					PlayerPrefs.Save();
				}
			}
			else
			{
				// Example: if level 7 is missing, counter stays 7, so 6 levels are recorded.
				PlayerPrefs.SetInt("Levels_Played", counter-1);
				PlayerPrefs.SetInt("CountingProcess", 1);
				PlayerPrefs.SetInt("SaySorry", 1);
				PlayerPrefs.Save();
			}
		}
	}
}
