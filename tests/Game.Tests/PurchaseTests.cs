/*
 * Checks the in-app purchase path from a buy call through Unity_IAP to what it writes: the no-ads
 * flag, the coin balance and the store's remove-ads button. BillingStandIn sets each purchase's
 * outcome and the listed prices. A purchase made without PayNextPurchase is expected to change
 * nothing. Each test runs time forward after buying so the result reaches PlayerPrefs and the UI.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests
{
    public PurchaseTests()
    {
        // Runs before each test, since xUnit creates a new instance per test.
        Engine.Reset();
    }

    // The persistent IAP manager, created and given frames to start and hear back from the store.
    static Unity_IAP StartIAP()
    {
        Unity_IAP iap = new GameObject("Unity_IAP").AddComponent<Unity_IAP>();
        Engine.Run(0.1f);
        return iap;
    }

    // The store screen's Start needs its whole scene; here only its registration (Awake), its
    // inspector reference to Unity_IAP and its remove-ads button take part.
    static StoreManager StoreWithRemoveAdsButton(Unity_IAP iap)
    {
        StoreManager sm = new GameObject("Store").AddComponent<StoreManager>();
        sm.enabled = false;
        sm.UI = iap;
        sm.ButtonRemoveAds = new GameObject("ButtonRemoveAds");
        sm.ButtonRemoveAds.AddComponent<CanvasGroup>();
        return sm;
    }

    [Fact]
    public void RefusedPurchaseUnlocksNothing()
    {
        Unity_IAP iap = StartIAP();
        StoreManager sm = StoreWithRemoveAdsButton(iap);
        PlayerPrefs.SetInt("Credits", 100);

        // Neither purchase is paid: the flag stays 0, the button stays clickable, and the
        // 5000-coin package adds nothing to the 100 credits.
        sm.IAP_RemoveAds();
        iap.BuyCoinPackage_2(5000);
        Engine.Run(0.5f);

        Assert.Equal(0, PlayerPrefs.GetInt("Purchase_No_Ads", 0));
        Assert.True(sm.ButtonRemoveAds.GetComponent<CanvasGroup>().interactable);
        Assert.Equal(100, PlayerPrefs.GetInt("Credits", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidRemoveAdsWritesFlagAndRunsStoreHandler()
    {
        Unity_IAP iap = StartIAP();
        StoreManager sm = StoreWithRemoveAdsButton(iap);

        // The remove-ads purchase succeeds, and the store's handler greys its button to alpha 0.5
        // and locks it.
        BillingStandIn.PayNextPurchase();
        sm.IAP_RemoveAds();
        Engine.Run(0.1f);

        Assert.Equal(1, PlayerPrefs.GetInt("Purchase_No_Ads", 0));
        CanvasGroup button = sm.ButtonRemoveAds.GetComponent<CanvasGroup>();
        Assert.False(button.interactable);
        Assert.Equal(0.5f, button.alpha);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidCoinPackageAddsItsReward()
    {
        Unity_IAP iap = StartIAP();
        PlayerPrefs.SetInt("Credits", 100);

        // 100 credits plus package 3's 15000 gives 15100.
        BillingStandIn.PayNextPurchase();
        iap.BuyCoinPackage_3(15000);
        Engine.Run(0.1f);

        Assert.Equal(15100, PlayerPrefs.GetInt("Credits", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ListedPricesReachStoreLabelsAndCoinButtons()
    {
        // Prices are set before Unity_IAP exists, so they are listed when it starts.
        BillingStandIn.SetPrice("remove_ads", "1,99 €");
        BillingStandIn.SetPrice("coin_package_4", "4,99 €");

        Unity_IAP iap = new GameObject("Unity_IAP").AddComponent<Unity_IAP>();
        IAP_Container container = iap.gameObject.AddComponent<IAP_Container>();
        container.UI = iap;
        Engine.Fill(container);
        container.Panel_IAP.transform.SetParent(container.transform, false);
        // The package button is built inactive and placed under the IAP panel before it is
        // activated.
        GameObject button = new GameObject("Package4");
        button.SetActive(false);
        IAP_Button package4 = button.AddComponent<IAP_Button>();
        package4.PackageNumber = 4;
        package4.IC = container;
        Engine.Fill(package4);
        button.transform.SetParent(container.Panel_IAP.transform, false);
        button.SetActive(true);
        Engine.Run(0.1f);

        Text label = new GameObject("Price").AddComponent<Text>();
        GetLocalizedPrice price = label.gameObject.AddComponent<GetLocalizedPrice>();
        price.T = label;
        // Index 5 is expected to show the remove_ads price.
        price.index = 5;
        Engine.Step();

        Assert.True(Unity_IAP.isPriceListed);
        Assert.Equal("1,99 €", label.text);
        // The panel stays closed; package 4 keeps its price in CostLocalized until OpenIAP_Panel
        // writes it to T_Cost.
        Assert.False(container.Panel_IAP.activeSelf);
        Assert.Equal("4,99 €", package4.CostLocalized);
        container.OpenIAP_Panel();
        Assert.Equal("4,99 €", package4.T_Cost.text);
        Assert.Empty(Engine.Errors);
    }
}
