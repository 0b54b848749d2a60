using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Persistent in-app purchase manager. It lists the store's prices once the store is initialised
/// and, when the store confirms a purchase, writes the PlayerPrefs flag the game reads and calls
/// the success handler of the store screen or offer that is still alive.
/// </summary>
public class Unity_IAP : MonoBehaviour, IStoreListener
{
	// Set by the store screen and the offers; they outlive their scenes, so they are tested with
	// Unity's null rule before use.
	public static StoreManager SM;
	public static RandomOffers RO;
	public static SpecialHalloweenOffer SHO;

	const string ID_AllCountryBalls = "all_country_balls";
	const string ID_AllCountryFlags = "all_country_flags";
	const string ID_CountryBallsAndFlags = "country_balls_and_flags";
	const string ID_SportsBalls = "sports_balls";
	const string ID_AlphabetBalls = "alphabet_balls";
	const string ID_RemoveAds = "remove_ads";
	const string ID_DoubleRewards = "double_rewards";
	const string ID_AllGolfCourses = "all_golf_courses";
	const string ID_NatureBalls = "nature_balls";
	const string ID_AnimalBalls = "animal_balls";
	const string ID_HalloweenBalls = "halloween_balls";
	const string ID_ChristmasBallsFlags = "christmas_balls_flags";
	const string ID_UnlockAll = "unlock_all";
	const string ID_AllLevels = "all_levels";
	const string ID_CoinPackage = "coin_package_";

	// Every product but the coin packages, in the order of CostBalls (GetLocalizedPrice.index).
	static readonly string[] BallProducts =
	{
		ID_AllCountryBalls, ID_AllCountryFlags, ID_CountryBallsAndFlags, ID_SportsBalls, ID_AlphabetBalls,
		ID_RemoveAds, ID_DoubleRewards, ID_AllGolfCourses, ID_NatureBalls, ID_AnimalBalls,
		ID_HalloweenBalls, ID_ChristmasBallsFlags, ID_UnlockAll, ID_AllLevels
	};

	public static bool isPriceListed;
	public static string[] CostBalls = new string[BallProducts.Length];
	// Indexed by package number 1 to 6 (IAP_Button.PackageNumber, IAP_Container.Package_Number);
	// index 0 is unused. Read with no guard, so it always holds strings.
	public static string[] CostPackages = { "", "", "", "", "", "", "" };
	public static string Cost_Christmas;
	public static string Cost_Halloween;
	public static string Cost_RemoveAds;
	public static string Cost_AnimalBalls;
	public static string Cost_NatureBalls;
	public static string Cost_CoinPkg3;

	IStoreController StoreController;
	// The coins of the package being bought, given when the store confirms it.
	int CoinsToGive;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in BallProducts)
		{
			builder.AddProduct(id, ProductType.NonConsumable);
		}
		for (int i = 1; i < CostPackages.Length; i++)
		{
			builder.AddProduct(ID_CoinPackage + i, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		StoreController = controller;

		for (int i = 0; i < BallProducts.Length; i++)
		{
			CostBalls[i] = PriceOf(BallProducts[i]);
		}
		for (int i = 1; i < CostPackages.Length; i++)
		{
			CostPackages[i] = PriceOf(ID_CoinPackage + i);
		}
		Cost_Christmas = PriceOf(ID_ChristmasBallsFlags);
		Cost_Halloween = PriceOf(ID_HalloweenBalls);
		Cost_RemoveAds = PriceOf(ID_RemoveAds);
		Cost_AnimalBalls = PriceOf(ID_AnimalBalls);
		Cost_NatureBalls = PriceOf(ID_NatureBalls);
		Cost_CoinPkg3 = CostPackages[3];
		isPriceListed = true;

		ShowPackagePrices();
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("IAP initialisation failed: " + error);
	}

	string PriceOf(string id)
	{
		Product product = StoreController.products.WithID(id);
		if (product == null || product.metadata.localizedPriceString == null)
		{
			return "";
		}
		return product.metadata.localizedPriceString;
	}

	/// <summary>
	/// The coin package buttons show CostLocalized on every enable and pass it to the purchase
	/// popup. The coin panel (IAP_Container) is handed this object in the inspector, so it lives
	/// beside it and its buttons, hidden or not, get the listed prices here.
	/// </summary>
	void ShowPackagePrices()
	{
		IAP_Container IC = FindObjectOfType<IAP_Container>();
		if (IC)
		{
			foreach (IAP_Button B in IC.GetComponentsInChildren<IAP_Button>(true))
			{
				if (B.PackageNumber > 0 && B.PackageNumber < CostPackages.Length)
				{
					B.CostLocalized = CostPackages[B.PackageNumber];
					B.UpdateCost();
				}
			}
		}
	}

	public void BuyAllCountryBalls() { BuyProductID(ID_AllCountryBalls); }
	public void BuyAllCountryFlags() { BuyProductID(ID_AllCountryFlags); }
	public void BuyCountryBallsAndFlags() { BuyProductID(ID_CountryBallsAndFlags); }
	public void BuySporsBalls() { BuyProductID(ID_SportsBalls); }
	public void BuyAlphabetGolfBalls() { BuyProductID(ID_AlphabetBalls); }
	public void BuyRemoveAds() { BuyProductID(ID_RemoveAds); }
	public void BuyDoubleRewards() { BuyProductID(ID_DoubleRewards); }
	public void BuyAllGolfCourses() { BuyProductID(ID_AllGolfCourses); }
	public void BuyNatureBalls() { BuyProductID(ID_NatureBalls); }
	public void BuyAnimalBalls() { BuyProductID(ID_AnimalBalls); }
	public void BuyHalloweenBalls() { BuyProductID(ID_HalloweenBalls); }
	public void BuyChristmasBallsFlags() { BuyProductID(ID_ChristmasBallsFlags); }
	public void BuyUnlockAll() { BuyProductID(ID_UnlockAll); }
	public void BuyAllLevels() { BuyProductID(ID_AllLevels); }

	public void BuyCoinPackage_1(int reward) { BuyCoins(1, reward); }
	public void BuyCoinPackage_2(int reward) { BuyCoins(2, reward); }
	public void BuyCoinPackage_3(int reward) { BuyCoins(3, reward); }
	public void BuyCoinPackage_4(int reward) { BuyCoins(4, reward); }
	public void BuyCoinPackage_5(int reward) { BuyCoins(5, reward); }
	public void BuyCoinPackage_6(int reward) { BuyCoins(6, reward); }

	void BuyCoins(int package, int reward)
	{
		if (BuyProductID(ID_CoinPackage + package))
		{
			CoinsToGive = reward;
		}
	}

	bool BuyProductID(string id)
	{
		if (StoreController == null)
		{
			Debug.Log("IAP not initialised, cannot buy " + id);
			return false;
		}
		Product product = StoreController.products.WithID(id);
		if (product == null || !product.availableToPurchase)
		{
			Debug.Log("IAP product not available: " + id);
			return false;
		}
		StoreController.InitiatePurchase(product);
		return true;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("IAP purchase failed: " + (product != null ? product.definition.id : "") + " " + failureReason);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		string id = args.purchasedProduct.definition.id;

		if (id.StartsWith(ID_CoinPackage))
		{
			PlayerPrefs.SetInt("Credits", PlayerPrefs.GetInt("Credits", 0) + CoinsToGive);
			CoinsToGive = 0;
		}
		else if (id == ID_AllCountryBalls)
		{
			PlayerPrefs.SetInt("AllCountryBalls", 1);
			if (SM) SM.OnPurchase_AllCountryBalls();
		}
		else if (id == ID_AllCountryFlags)
		{
			PlayerPrefs.SetInt("AllCountryFlags", 1);
			if (SM) SM.OnPurchase_AllCountryFlags();
		}
		else if (id == ID_CountryBallsAndFlags)
		{
			PlayerPrefs.SetInt("AllCountryBallsAndFlags", 1);
			if (SM) SM.OnPurchase_AllCountryFlagsBalls();
		}
		else if (id == ID_SportsBalls)
		{
			PlayerPrefs.SetInt("SportsGolfBalls", 1);
			if (SM) SM.OnPurchase_AllSportsBalls();
		}
		else if (id == ID_AlphabetBalls)
		{
			PlayerPrefs.SetInt("AlphabetGolfBalls", 1);
			if (SM) SM.OnPurchase_AllAlphabetBalls();
		}
		else if (id == ID_RemoveAds)
		{
			PlayerPrefs.SetInt("Purchase_No_Ads", 1);
			if (SM) SM.OnPurchase_RemoveAds();
			if (RO) RO.OnOfferPurchased_RemoveAds();
		}
		else if (id == ID_DoubleRewards)
		{
			PlayerPrefs.SetInt("DoubleRewards", 1);
			if (SM) SM.OnPurchase_DoubleRewards();
		}
		else if (id == ID_AllGolfCourses)
		{
			PlayerPrefs.SetInt("AllGolfCourses", 1);
			if (SM) SM.OnPurchase_AllGolfCourses();
		}
		else if (id == ID_NatureBalls)
		{
			PlayerPrefs.SetInt("NatureGolfBalls", 1);
			if (SM) SM.OnPurchase_AllNatureBalls();
			if (RO) RO.OnOfferPurchased_NatureBalls();
		}
		else if (id == ID_AnimalBalls)
		{
			PlayerPrefs.SetInt("AnimalGolfBalls", 1);
			if (SM) SM.OnPurchase_AllAnimalBalls();
			if (RO) RO.OnOfferPurchased_AnimalBalls();
		}
		else if (id == ID_HalloweenBalls)
		{
			PlayerPrefs.SetInt("HalloweenGolfBalls", 1);
			// Both handlers open the store on the Halloween balls, so only one of them runs.
			if (SHO) SHO.SuccessfullyPurchasedHalloweenBalls();
			else if (RO) RO.OnOfferPurchased_HalloweenBalls();
		}
		else if (id == ID_ChristmasBallsFlags)
		{
			// The Christmas offer (RandomOffers.Offers[0]) names its own key in the inspector.
			if (RO)
			{
				if (RO.Offers.Length > 0)
				{
					PlayerPrefs.SetInt(RO.Offers[0].PlayerPrefsString, 1);
				}
				RO.OnOfferPurchased_ChristmasStuff();
			}
		}
		else if (id == ID_UnlockAll)
		{
			PlayerPrefs.SetInt("Purchase_All_Balls", 1);
			if (SM) SM.Unlock_All_Balls();
		}
		else if (id == ID_AllLevels)
		{
			if (PlayerPrefs.GetInt("Levels_Played", 0) < MaximumLevelManager.MaxTotalLevels)
			{
				PlayerPrefs.SetInt("Levels_Played", MaximumLevelManager.MaxTotalLevels);
			}
		}
		PlayerPrefs.Save();

		return PurchaseProcessingResult.Complete;
	}
}
