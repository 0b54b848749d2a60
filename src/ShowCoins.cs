using UnityEngine;
using UnityEngine.UI;

public class ShowCoins : MonoBehaviour {
    public Text TCredits;
    public int TotalCoins;

    void Update () {
        GetCoinsIncreament();
    }

    /// <summary>
    /// Refreshes the label at once, without waiting for the next Update.
    /// </summary>
    public void GetCoinsIncreament () {


        // Reads the pref every frame so the label follows any change to "Credits".
        TotalCoins = PlayerPrefs.GetInt("Credits", 0);


        TCredits.text = TotalCoins.ToString();
    }


}
