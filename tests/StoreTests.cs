/*
 * Checks in-app purchases, purchase crediting and the free-coins offer wall. The constructor
 * rebuilds GameSettings and runs Startup so the store initialises for each test. Tests answer a
 * purchase by calling PurchaseManager.CompletePurchase or FailPurchase with the product's store id
 * from Id, and count requests with StoreAsked.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoreTests : HostTest
{
	public StoreTests()
	{
		// Settings are cleared and reloaded and hasStarted is reset, so each test starts from the
		// shipped settings and a Startup that runs again.
		GameSettings.instance = null;
		GameSettings.Init();
		typeof(Startup).GetField("hasStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		new GameObject("Startup").AddComponent<Startup>();
	}

	public override void Dispose()
	{
		base.Dispose();
		// Cleared after the base teardown so that the next test's constructor rebuilds it.
		GameSettings.instance = null;
	}

	private static string Id(IAPManager.IAP product)
	{
		return IAPManager.GetIAP(product);
	}

	private static int StoreAsked()
	{
		// Each tap that reaches the store logs one CanPurchase line, so this count is the number
		// of purchase requests sent.
		return EngineHost.output.FindAll(line => line.Contains("Store: CanPurchase")).Count;
	}

	// The character select screen as SetupGameWindow starts it.
	private static GameWindow CharacterSelect()
	{
		GameWindow game = Make<GameWindow>(w => {
			w.tapjoyCheckTapPoints = Make<TapjoyCheckTapPoints>();
			w.globalCameraInputHandler1 = Make<GlobalCameraInputHandler>();
		});
		Make<SetupGameWindow>(s => s.gameWindow = game);
		Seconds(0.1f);
		return game;
	}

	[Fact]
	public void InAppPurchases()
	{
		CoinsAndGemsText labels = Make<CoinsAndGemsText>();
		IAPButton gems = Make<IAPButton>(b => b.product = IAPManager.IAP.GEMS_SMALL);
		Seconds(0.1f);
		Assert.Equal("0", labels.gemsText.text);

		Tap(gems.inputElement);
		Assert.Equal("Can't pay", gems.costText.text);
		Assert.Equal(1, StoreAsked());

		PurchaseManager.CompletePurchase(Id(IAPManager.IAP.GEMS_SMALL));
		Assert.Equal(35, PlayerPrefs.GetInt("totalGems"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal("Bought!", gems.costText.text);
		Assert.Equal("35", labels.gemsText.text);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void PurchaseEventsReachOnlyTheirButton()
	{
		IAPButton coins = Make<IAPButton>(b => b.product = IAPManager.IAP.BAG_LARGE_COINS);
		IAPButton chars = Make<IAPButton>(b => b.product = IAPManager.IAP.ALL_CHARS);
		Tap(coins.inputElement);
		// The second tap on the same button is dropped while its first purchase waits, so three
		// taps give two requests.
		Tap(coins.inputElement);
		Tap(chars.inputElement);
		Assert.Equal(2, StoreAsked());

		// Failing one product frees only its own button: coins still waits, while chars may ask
		// again.
		PurchaseManager.FailPurchase(Id(IAPManager.IAP.ALL_CHARS));
		Tap(coins.inputElement);
		Assert.Equal(2, StoreAsked());
		Tap(chars.inputElement);
		Assert.Equal(3, StoreAsked());

		PurchaseManager.CompletePurchase(Id(IAPManager.IAP.BAG_LARGE_COINS));
		Assert.Equal("Bought!", coins.costText.text);
		Assert.Equal("Can't pay", chars.costText.text);
		Tap(coins.inputElement);
		Assert.Equal(4, StoreAsked());
	}

	[Fact]
	public void PurchasesCreditTheirOwnPack()
	{
		PlayerPrefs.SetInt("totalCoins", 5000);
		PurchaseManager.CompletePurchase(Id(IAPManager.IAP.BAG_LARGE_COINS));
		PurchaseManager.CompletePurchase(Id(IAPManager.IAP.CHEST_LARGE_COINS));
		// A start of 5000 plus both coin packs gives 605000, so together the packs credit 600000.
		Assert.Equal(605000, PlayerPrefs.GetInt("totalCoins"));

		// This id unlocks nothing; only Id(ALL_CHARS) below does.
		PurchaseManager.CompletePurchase("com.renrorel.jungleblood.allchars");
		Assert.False(PlayerPrefs.HasKey("unlockedAllChars"));
		PurchaseManager.CompletePurchase(Id(IAPManager.IAP.ALL_CHARS));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedAllChars"));
		Assert.False(PlayerPrefs.HasKey("unlockedAllUpgrades"));
		PurchaseManager.CompletePurchase(Id(IAPManager.IAP.ALL_POWER_UPS));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedAllUpgrades"));
		Assert.Equal(605000, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalGems"));
	}

	[Fact]
	public void FreeCoins()
	{
		PlayerPrefs.SetInt("totalCoins", 1000);
		GameWindow game = CharacterSelect();
		CoinsAndGemsText labels = Make<CoinsAndGemsText>(c => c.gameWindow = game);
		Tap(game.getCoinsBtnStartScreen);
		// The offer wall opens only from inside the shop opened on the start screen; the next test
		// taps freeCoins without opening the shop and sees no offers.
		Tap(game.freeCoins);
		Assert.True(Printed("Tapjoy: ShowOffers"));
		Assert.Equal("10,000 Coins", game.coinsAmount1.text);

		TapjoyHandler.EarnCurrency("coins", 500);
		Assert.Equal(1500, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal("1500", labels.coinsText.text);
	}

	[Fact]
	public void FreeCoinsOnlyInShopWithTapjoy()
	{
		GameWindow game = CharacterSelect();
		Tap(game.freeCoins);
		Assert.False(Printed("Tapjoy: ShowOffers"));

		// With the offer SDK switched off in settings, the shop hides the free-coins button and a
		// tap on it shows no offers.
		GameSettings.instance.definition.tapJoyEnabled = false;
		Tap(game.getCoinsBtnStartScreen);
		Assert.False(game.freeCoinsBtnGo.active);
		Tap(game.freeCoins);
		Assert.False(Printed("Tapjoy: ShowOffers"));
	}
}
