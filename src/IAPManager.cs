/*
 * Maps each IAP enum value to its store product id string. GetIAPList builds the full id array
 * that Startup passes to PurchaseManager.Init.
 */
using System;

public static class IAPManager
{
	public enum IAP
	{
		BAG_SMALL_COINS,
		BAG_LARGE_COINS,
		CHEST_SMALL_COINS,
		CHEST_LARGE_COINS,
		ALL_CHARS,
		GEMS_SMALL,
		GEMS_MEDIUM,
		GEMS_LARGE,
		GEMS_EXTRA_LARGE,
		ALL_POWER_UPS,
	}

	/// <summary>
	/// Counts the enum values in one pass, then fills the array in a second pass in Enum.GetValues
	/// order. The result has one id per IAP member, ten with the current enum.
	/// </summary>
	public static string[] GetIAPList()
	{
		var count = 0;
		foreach (IAP iap in Enum.GetValues(typeof(IAP)))
		{
			count++;
		}

		var iaps = new string[count];
		count = 0;

		foreach (IAP iap in Enum.GetValues(typeof(IAP)))
		{
			iaps[count] = GetIAP(iap);
			count++;
		}
		return iaps;
	}

	/// <summary>
	/// Each check is a separate if, not else-if. A value with no branch, such as an integer cast to
	/// IAP, returns string.Empty. A new IAP member added without a branch here would put an empty
	/// id into GetIAPList.
	/// </summary>
	public static string GetIAP(IAP type)
	{
		var result = string.Empty;

		if (type == IAP.BAG_SMALL_COINS)
		{
			result = "com.renrorel.jungleblood.bagsmallcoins";
		}

		if (type == IAP.BAG_LARGE_COINS)
		{
			result = "com.renrorel.jungleblood.baglargecoins";
		}

		if (type == IAP.CHEST_SMALL_COINS)
		{
			result = "com.renrorel.jungleblood.chestsmallcoins";
		}

		if (type == IAP.CHEST_LARGE_COINS)
		{
			result = "com.renrorel.jungleblood.chestlargecoins";
		}
		if (type == IAP.ALL_CHARS)
		{
			result = "com.renrorel.jungleblood.allchars2";
		}

		if (type == IAP.GEMS_SMALL)
		{
			result = "com.renrorel.jungleblood.gemssmall";
		}

		if (type == IAP.GEMS_MEDIUM)
		{
			result = "com.renrorel.jungleblood.gemsmedium";
		}

		if (type == IAP.GEMS_LARGE)
		{
			result = "com.renrorel.jungleblood.gemslarge";
		}

		if (type == IAP.GEMS_EXTRA_LARGE)
		{
			result = "com.renrorel.jungleblood.gemsextralarge";
		}

		if (type == IAP.ALL_POWER_UPS)
		{
			result = "com.renrorel.jungleblood.allpowerups2";
		}

		return result;
	}

}
