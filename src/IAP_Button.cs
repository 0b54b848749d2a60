/*
 * Shows one coin package's amount, optional discount and localized price; a click logs an
 * analytics event and passes the package number, coin count and price to IAP_Container's
 * confirmation prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP_Button : MonoBehaviour
{
    public int PackageNumber;
    public Text T_Coins;
    public Text T_Cost;
    public Text T_Discount;
    public string CostLocalized;
    public int Coins;
    public int Discount;
    public IAP_Container IC;

    void Start()
    {
        T_Coins.text = Coins.ToString();
        // The discount label is optional: an unassigned Text tests false, so the line is skipped.
        if (T_Discount)
        {
            T_Discount.text = "+" + Discount.ToString() + "%";
        }
    }

    void OnEnable()
    {
        UpdateCost();
    }

    public void UpdateCost()
    {
        T_Cost.text = CostLocalized;
    }

    public void OnClickMe()
    {
        AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "Package_Clicked", "Package_" + PackageNumber.ToString());
        IC.OnClick_Package(PackageNumber, Coins, CostLocalized);
    }
}
