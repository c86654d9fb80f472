/*
 * Adds each Tapjoy currency-earned amount to the totalCoins PlayerPrefs value, whatever the
 * currency id, while the component is enabled.
 */
using UnityEngine;

public class TapjoyCoinsManager : StaticScript
{
		private static int pointsCurrentlySpending = 0;

		void OnEnable()
		{
			TapjoyHandler.onCurrencyEarnedEvent += OnCurrencyEarned;
		}

		void OnDisable()
		{
			TapjoyHandler.onCurrencyEarnedEvent -= OnCurrencyEarned;
		}
		private void OnCurrencyEarned(string currencyID, int amount)
		{
			int totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
			totalCoins = totalCoins + amount;
			PlayerPrefs.SetInt("totalCoins", totalCoins);
		}
	}
