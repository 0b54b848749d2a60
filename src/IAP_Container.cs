/*
 * Runs the coin purchase panel: an IAP_Button click opens a confirmation prompt for one package,
 * and confirming passes the stored reward to the matching Unity_IAP buy method. PackageNumber and
 * RewardToGive are set by OnClick_Package and read by PurchaseSelectedPackage, so a confirm only
 * buys after a package click. Escape closes the prompt first, then the panel, and a purchase
 * starts only for an authenticated social user.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP_Container : MonoBehaviour
{
    /// <summary>
    /// NotSelected is the reset value; no branch in PurchaseSelectedPackage matches it, so
    /// confirming then does nothing.
    /// </summary>
    public enum Package_Number { NotSelected, Package_1, Package_2, Package_3, Package_4, Package_5, Package_6}
    public GameObject Panel_IAP;
    public GameObject BG_Default, BG_New;
    public Button Package1, Package2, Package3, Package4, Package5, Package6;
    public GameObject PackageDetail1, PackageDetail2, PackageDetail3, PackageDetail4, PackageDetail5, PackageDetail6;
    public Text T_Detail1, T_Detail2, T_Detail3, T_Detail4, T_Detail5, T_Detail6;
    public GameObject PopupPrompt;
    /// <summary>
    /// Coin count from the last clicked package, passed unchanged to the buy call; CancelPurchase
    /// sets it to zero.
    /// </summary>
    public int RewardToGive;
    public Package_Number PackageNumber;

    public Unity_IAP UI;
    public Text T_Title;
    public GameObject IAP_Warning;

    /// <summary>
    /// Starts with nothing selected and the panel, prompt and every detail object hidden.
    /// </summary>
    void Start()
    {
        PackageNumber = Package_Number.NotSelected;
        Panel_IAP.SetActive(false);
        PopupPrompt.SetActive(false);

        PackageDetail1.SetActive(false);
        PackageDetail2.SetActive(false);
        PackageDetail3.SetActive(false);
        PackageDetail4.SetActive(false);
        PackageDetail5.SetActive(false);
        PackageDetail6.SetActive(false);
    }

    /// <summary>
    /// Exactly one background is shown: isNew true picks BG_New, otherwise BG_Default.
    /// </summary>
    public void OpenIAP_Panel(bool isNew = false)
    {
        if (isNew)
        {
            BG_New.SetActive(true);
            BG_Default.SetActive(false);
        }
        else
        {
            BG_New.SetActive(false);
            BG_Default.SetActive(true);
        }
        Panel_IAP.SetActive(true);
    }
    public void CloseIAP_Panel()
    {
        Panel_IAP.SetActive(false);
    }

    private void Update()
    {
        // Escape closes the innermost layer: with the prompt open it cancels the pending purchase
        // and leaves the panel open; otherwise it closes the panel.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (PopupPrompt.activeSelf)
            {
                CancelPurchase();
            }
            else
            {
                CloseIAP_Panel();
            }
        }
    }

    /// <summary>
    /// Shows only the detail object for Number without hiding the others. A Number outside 1 to 6
    /// still opens the prompt and stores the reward but leaves PackageNumber unchanged, so a
    /// confirm acts on the earlier selection or on none.
    /// </summary>
    public void OnClick_Package(int Number, int Reward, string CostL)
    {
        PopupPrompt.SetActive(true);
        RewardToGive = Reward;
        // The title joins the translated text at index 76, the localized cost and the text at
        // index 77, separated by spaces.
        T_Title.text = DynamicTranslation.TranslateTextOnIndex(76) + " " + CostL + " " + DynamicTranslation.TranslateTextOnIndex(77);

        if (Number == 1)
        {
            PackageDetail1.SetActive(true);
            PackageNumber = Package_Number.Package_1;
            T_Detail1.text = "x" + Reward.ToString();
        }
        else if (Number == 2)
        {
            PackageDetail2.SetActive(true);
            PackageNumber = Package_Number.Package_2;
            T_Detail2.text = "x" + Reward.ToString();
        }
        else if (Number == 3)
        {
            PackageDetail3.SetActive(true);
            PackageNumber = Package_Number.Package_3;
            T_Detail3.text = "x" + Reward.ToString();
        }
        else if (Number == 4)
        {
            PackageDetail4.SetActive(true);
            PackageNumber = Package_Number.Package_4;
            T_Detail4.text = "x" + Reward.ToString();
        }
        else if (Number == 5)
        {
            PackageDetail5.SetActive(true);
            PackageNumber = Package_Number.Package_5;
            T_Detail5.text = "x" + Reward.ToString();
        }
        else if (Number == 6)
        {
            PackageDetail6.SetActive(true);
            PackageNumber = Package_Number.Package_6;
            T_Detail6.text = "x" + Reward.ToString();
        }
    }

    public void OnClickPurchaseNow()
    {
        // Without an authenticated user only the warning appears; the prompt and selection stay,
        // so the user can retry.
        if (!UnityEngine.Social.localUser.authenticated)
        {
            IAP_Warning.SetActive(true);
        }
        else
        {
            PurchaseSelectedPackage();
        }
    }
    
    void PurchaseSelectedPackage()
    {
        // Each branch logs the package, hides its detail and the prompt, then calls the matching
        // buy method with RewardToGive; unlike CancelPurchase, it does not reset PackageNumber or
        // RewardToGive.
        if (PackageNumber == Package_Number.Package_1)
        {
            AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "BuyNow_Clicked", "Package_1");
            PackageDetail1.SetActive(false);
            PopupPrompt.SetActive(false);
            UI.BuyCoinPackage_1(RewardToGive);
        }
        else if (PackageNumber == Package_Number.Package_2)
        {
            AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "BuyNow_Clicked", "Package_2");
            PackageDetail2.SetActive(false);
            PopupPrompt.SetActive(false);
            UI.BuyCoinPackage_2(RewardToGive);
        }
        else if (PackageNumber == Package_Number.Package_3)
        {
            AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "BuyNow_Clicked", "Package_3");
            PackageDetail3.SetActive(false);
            PopupPrompt.SetActive(false);
            UI.BuyCoinPackage_3(RewardToGive);
        }
        else if (PackageNumber == Package_Number.Package_4)
        {
            AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "BuyNow_Clicked", "Package_4");
            PackageDetail4.SetActive(false);
            PopupPrompt.SetActive(false);
            UI.BuyCoinPackage_4(RewardToGive);
        }
        else if (PackageNumber == Package_Number.Package_5)
        {
            AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "BuyNow_Clicked", "Package_5");
            PackageDetail5.SetActive(false);
            PopupPrompt.SetActive(false);
            UI.BuyCoinPackage_5(RewardToGive);
        }
        else if (PackageNumber == Package_Number.Package_6)
        {
            AnalyticsManager.LogEvent_GA("InAppPurchase_Packages", "BuyNow_Clicked", "Package_6");
            PackageDetail6.SetActive(false);
            PopupPrompt.SetActive(false);
            UI.BuyCoinPackage_6(RewardToGive);
        }
    }

    /// <summary>
    /// Clears the prompt, reward and selection and hides all six detail objects; the panel itself
    /// stays open.
    /// </summary>
    public void CancelPurchase()
    {
        PopupPrompt.SetActive(false);
        RewardToGive = 0;
        PackageNumber = Package_Number.NotSelected;

        PackageDetail1.SetActive(false);
        PackageDetail2.SetActive(false);
        PackageDetail3.SetActive(false);
        PackageDetail4.SetActive(false);
        PackageDetail5.SetActive(false);
        PackageDetail6.SetActive(false);
    }
}
