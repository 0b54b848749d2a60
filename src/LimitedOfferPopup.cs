using UnityEngine;

/// <summary>
/// The menu popup for the store's offers. Each button sets one flag and opens the store, whose
/// Start reads and clears it.
/// </summary>
public class LimitedOfferPopup : MonoBehaviour
{
    public static bool ShowLimitedOffer;
    public static bool ShowCountryBalls;
    public static bool ShowNatureBalls;

    public void OnClick_LimitedOffer()
    {
        ShowLimitedOffer = true;
        FindObjectOfType<Loading_Manager>().Load_Level(2, 0.05f, false, false);
    }

    public void OnClick_CountryBalls()
    {
        ShowCountryBalls = true;
        FindObjectOfType<Loading_Manager>().Load_Level(2, 0.05f, false, false);
    }

    public void OnClick_NatureBalls()
    {
        ShowNatureBalls = true;
        FindObjectOfType<Loading_Manager>().Load_Level(2, 0.05f, false, false);
    }
}
