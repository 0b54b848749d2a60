using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialHalloweenOffer : MonoBehaviour
{
    public GameObject Popup;
    public Text T_Cost;
    System.DateTime DT_End;
    static bool isShownForNow;
    // Start is called before the first frame update
    void Start()
    {
        // DT_End starts from DateTime's default value (year 1, Jan 1, midnight), so these
        // additions build one fixed end moment. It is compared against local time.
        DT_End = DT_End.AddDays(30);
        DT_End = DT_End.AddMonths(9);
        DT_End = DT_End.AddYears(2017);
        DT_End = DT_End.AddHours(23);
        DT_End = DT_End.AddMinutes(55);

        // isShownForNow is static, so it outlives scene reloads: the popup appears at most once
        // per app session.
        if (PlayerPrefs.GetInt("HalloweenGolfBalls", 0) == 0 && !isShownForNow)
        {// The condition is so that if the player has not purchased halloween balls.
            if (DateTime.Now < DT_End)
            {
                if(PlayerPrefs.HasKey("Levels_Played"))
                {// The condition is that the tutorial has been completed.
                    ShowPopup();
                }
                else
                {
                    // Players still in the tutorial are flagged too, so they won't see the offer
                    // later in this session.
                    isShownForNow = true;
                }
            }
        }        
    }
    void ShowPopup()
    {       
        
        // Until prices are listed, T_Cost keeps its scene text.
        if (Unity_IAP.isPriceListed == true)
        {
            T_Cost.text = Unity_IAP.Cost_Halloween;
        }
        Popup.SetActive(true);
        isShownForNow = true;
        Unity_IAP.SHO = this;
    }
    public void OnHalloweenPurchase()
    {
        Popup.SetActive(false);
        FindObjectOfType<Unity_IAP>().BuyHalloweenBalls();
    }
    public void SuccessfullyPurchasedHalloweenBalls()
    {
        StoreManager.DefaultSection = StoreManager.ShowDefaultSection.GolfBalls;
		StoreManager.DefaultCategory = StoreManager.ShowDefaultCategory.Halloween;
        FindObjectOfType<Loading_Manager>().Load_Level(2, 0.05f, false, false);
    }
}
