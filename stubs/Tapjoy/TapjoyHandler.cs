// Stand-in for the Tapjoy offer wall plugin's event handler (no offer network): currency is earned only when the host says so.
using UnityEngine;

public static class TapjoyHandler
{
	public delegate void CurrencyEarned(string currencyID, int amount);

	public static event CurrencyEarned onCurrencyEarnedEvent;

	public static void Init()
	{
		EngineHost.Print("Tapjoy: Init");
	}

	// Host only: the offer network reports currency earned.
	public static void EarnCurrency(string currencyID, int amount)
	{
		EngineHost.Print("Tapjoy: currency earned " + currencyID + " " + amount);
		if (onCurrencyEarnedEvent != null)
		{
			onCurrencyEarnedEvent(currencyID, amount);
		}
	}
}
