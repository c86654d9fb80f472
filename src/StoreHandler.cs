/*
 * Grants the rewards for completed in-app purchases and saves them in PlayerPrefs. A single
 * StoreHandler component is created on demand on its own GameObject, and while enabled it listens
 * to the purchase manager's success and failure events. Each successful purchase is matched
 * against the IAP identifiers. The two unlock products set a flag, while coin and gem packs add
 * the amount held in the matching DefaultInt to the stored totals.
 */
using UnityEngine;

public class StoreHandler : StaticScript
{

	private static StoreHandler _instance;
	/// <summary>
	/// Calls Init first, so reading instance creates the handler on first use.
	/// </summary>
	public static StoreHandler instance
	{
		get
		{
			Init();
			return _instance;
		}
	}

	/// <summary>
	/// Each pack size has a name and a defaulted value, and an explicit int cast turns it into the
	/// amount granted.
	/// </summary>
	public static DefaultInt amountOfCoins1 = new DefaultInt() { name = "amountOfCoins1", defaultedValue = 10000 };
	public static DefaultInt amountOfCoins2 = new DefaultInt() { name = "amountOfCoins2", defaultedValue = 100000 };
	public static DefaultInt amountOfCoins3 = new DefaultInt() { name = "amountOfCoins3", defaultedValue = 250000 };
	public static DefaultInt amountOfCoins4 = new DefaultInt() { name = "amountOfCoins4", defaultedValue = 500000 };

	public static DefaultInt amountOfGems1 = new DefaultInt() { name = "amountOfGems1", defaultedValue = 35 };
	public static DefaultInt amountOfGems2 = new DefaultInt() { name = "amountOfGems2", defaultedValue = 65 };
	public static DefaultInt amountOfGems3 = new DefaultInt() { name = "amountOfGems3", defaultedValue = 112 };
	public static DefaultInt amountOfGems4 = new DefaultInt() { name = "amountOfGems4", defaultedValue = 170 };

	public static void Init()
	{
		if (_instance == null)
		{
			// AddComponent on this new active GameObject runs OnEnable at once, so the purchase
			// events are hooked before Init returns.
			GameObject go = new GameObject("StoreHandler");

			_instance = go.AddComponent<StoreHandler>();
		}
	}

	void OnEnable()
	{
		PurchaseManager.OnProductPurchaseSuccess += HandlePurchaseManagerOnProductPurchaseSuccess;
		PurchaseManager.OnProductPurchaseFailed += HandlePurchaseManagerOnProductPurchaseFailed;
	}

	void OnDisable()
	{
		PurchaseManager.OnProductPurchaseSuccess -= HandlePurchaseManagerOnProductPurchaseSuccess;
		PurchaseManager.OnProductPurchaseFailed -= HandlePurchaseManagerOnProductPurchaseFailed;
	}

	private void HandlePurchaseManagerOnProductPurchaseSuccess(Purchase iapStringRef)
	{
		// The purchase is cast to string and compared with each product identifier from
		// IAPManager. A match on either unlock product ends the check, while coin and gem packs
		// are tested one after another. An unknown identifier grants nothing but still saves.
		if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.ALL_CHARS))
		{
			PlayerPrefs.SetInt("unlockedAllChars", 1);
		}
		else if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.ALL_POWER_UPS))
		{
			PlayerPrefs.SetInt("unlockedAllUpgrades", 1);
		}
		else
		{
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.BAG_SMALL_COINS))
			{
				AddCoins((int)amountOfCoins1);
			}
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.BAG_LARGE_COINS))
			{
				AddCoins((int)amountOfCoins2);
			}
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.CHEST_SMALL_COINS))
			{
				AddCoins((int)amountOfCoins3);
			}
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.CHEST_LARGE_COINS))
			{
				AddCoins((int)amountOfCoins4);
			}

			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.GEMS_SMALL))
			{
				AddGems((int)amountOfGems1);
			}
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.GEMS_MEDIUM))
			{
				AddGems((int)amountOfGems2);
			}
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.GEMS_LARGE))
			{
				AddGems((int)amountOfGems3);
			}
			if ((string)iapStringRef == IAPManager.GetIAP(IAPManager.IAP.GEMS_EXTRA_LARGE))
			{
				AddGems((int)amountOfGems4);
			}
		}

		PlayerPrefs.Save();
	}


	void HandlePurchaseManagerOnProductListUpdated()
	{

	}
	private void HandlePurchaseManagerOnProductPurchaseFailed(Purchase iapStringRef)
	{
	}

	/// <summary>
	/// Reads the stored total (0 if absent), adds the amount and saves at once. Example: 500 stored
	/// plus the small bag's default of 10000 gives 10500.
	/// </summary>
	void AddCoins(int coinsToAdd)
	{
		int coins = PlayerPrefs.GetInt("totalCoins", 0);
		PlayerPrefs.SetInt("totalCoins", coins + coinsToAdd);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Same read, add and save pattern as AddCoins, applied to the "totalGems" key.
	/// </summary>
	void AddGems(int gemsToAdd)
	{
		int gems = PlayerPrefs.GetInt("totalGems", 0);
		PlayerPrefs.SetInt("totalGems", gems + gemsToAdd);
		PlayerPrefs.Save();
	}
}
