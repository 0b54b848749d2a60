/*
 * Logs a buy-coins click with its location, then opens the purchase panel, using the new
 * background only for the two store locations.
 */
using UnityEngine;

public class IAP_Coins_Button : MonoBehaviour
{
    public void OnClickMe(string Location)
    {
        AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "Buy_Coins_Clicked", Location);
        if (Location == "FromStore_Main" || Location == "Plus_Icon_Store")
        {
            FindObjectOfType<IAP_Container>().OpenIAP_Panel(true);
        }
        else
        {
            FindObjectOfType<IAP_Container>().OpenIAP_Panel(false);
        }
    }
}
