/*
 * Rechecks every 0.2 s and hides its object once the saved play count reaches MaxTotalLevels; a
 * missing key counts as zero.
 */
using UnityEngine;

public class CheckPurchase_Levels : MonoBehaviour
{
    void Start ()
    {
        CheckNow();
    }

    void CheckNow()
    {
        if (PlayerPrefs.GetInt("Levels_Played") >= MaximumLevelManager.MaxTotalLevels)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            Invoke("CheckNow", 0.2f);
        }
    }
}
