/*
 * Runs the upgrades screens of GameWindowTest's scene, using gw, single, unlim and pm from the
 * base class; Scene takes coins and optional gems. The tests choose single-run upgrades paid in
 * coins, buy unlimited upgrades with gems through a dialog, start a run only when it is
 * affordable, carry the choice into the next run, and open the coins shop from each screen and
 * return to it.
 */
using UnityEngine;
using Xunit;

public class UpgradesShopTests : GameWindowTest
{
	static void Press(InputElement button)
	{
		// Upgrade buttons act on the down touch alone, so no up touch is sent.
		button.Touch(InputElement.InputAction.DOWN, Vector3.zero);
	}

	bool Ticked(int i)
	{
		// Index i belongs to upgrade button i + 1, so Ticked(0) is btn1.
		return gw.singleUpgradeTicks[i].transform.Find("tick").gameObject.renderer.enabled;
	}

	[Fact]
	public void UpgradesShop()
	{
		Scene(2000, 20);
		Tap(gw.singlePlayerButton);
		Assert.Equal("500", gw.upgradeCost1.text);
		Assert.Equal("1500", gw.upgradeCost7.text);
		Assert.Equal("15", gw.upgradeUnlimGemsCost2.text);
		Assert.Equal("0", gw.totalCostForSingleUpgrades.text);

		Press(single.btn1);
		Press(single.btn2);
		Press(single.btn3);
		// btn1 costs 500. Once the heart (btn2) becomes unlimited below, the total falls to 1000,
		// so btn2 costs 750 and btn3 costs 500.
		Assert.Equal("1750", gw.totalCostForSingleUpgrades.text);
		Assert.True(Ticked(0) && Ticked(1) && Ticked(2) && !Ticked(3));

		Press(single.btn8);
		Assert.True(gw.showingUnlimUpgradesScreen && gw.unlimUpgradesScreen[0].active && !gw.singleUpgradesScreen[0].active);
		Press(unlim.btn2);
		Assert.Equal("Purchase Unlimited Extra Heart?", unlim.titleOnWoodenDialogBox.text);
		Assert.Equal("15 gems", unlim.costOnWoodenDialogBox.text);
		Press(unlim.yesBtn);
		// 20 gems less the 15 paid for the unlimited heart.
		Assert.Equal(5, PlayerPrefs.GetInt("totalGems"));
		Assert.Equal(1, PlayerPrefs.GetInt("heartUpgrade"));
		Assert.False(unlim.woodenDialogBox[0].active);
		// An owned unlimited upgrade is unticked and taken out of the total.
		Assert.Equal("1000", gw.totalCostForSingleUpgrades.text);
		Assert.False(Ticked(1));
		// The button's unlimited look is applied after a short delay, not at once.
		Seconds(0.3f);
		IndividualUpgradeButton heart = single.upgradeButtons[1];
		Assert.True(heart.unlimitedText.enabled && !heart.costText.enabled);
		Assert.Equal(heart.bgSprite.GetSpriteIdByName("rockUnlimUpgrades"), heart.bgSprite.spriteId);
		Assert.True(single.upgradeButtons[0].costText.enabled);

		Tap(gw.characterSelectBtnFromUpgrades);
		Assert.True(gw.showingSingleUpgradesScreen);
		Tap(gw.playFromUpgradesButton);
		// 2000 less the 1000 for the still-ticked bird and pig; the owned heart costs nothing.
		Assert.Equal(1000, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(pm.boughtBirdUpgrade && pm.boughtPigUpgrade && pm.boughtHeartUpgrade);
		Assert.False(pm.boughtVoodooUpgrade || pm.boughtMagicSpearUpgrade);
		Assert.False(gw.showingSingleUpgradesScreen || gw.singleUpgradesScreen[0].active);
		Assert.Equal(0, PlayerPrefs.GetInt("lastChar"));
		NoException();
	}

	[Fact]
	public void PlayStartsOnlyWhenTheChosenUpgradesAreAffordable()
	{
		Scene(999);
		Tap(gw.singlePlayerButton);
		Press(single.btn4);
		Assert.Equal("1000", gw.totalCostForSingleUpgrades.text);
		Tap(gw.playFromUpgradesButton);
		Assert.True(gw.showingSingleUpgradesScreen && gw.singleUpgradesScreen[0].active);
		// The leading newline is part of the dialog title.
		Assert.Equal("\nNot enough coins!", single.titleOnWoodenDialogBox.text);
		Assert.True(single.woodenDialogBox[0].active);
		Assert.False(pm.boughtVoodooUpgrade);
		Assert.Equal(999, PlayerPrefs.GetInt("totalCoins"));
		// Yes takes the player to the coins shop, and closing the shop returns to the upgrades
		// screen.
		Press(single.yesBtn);
		Assert.True(gw.showingInAppPurchaseScreen && !single.woodenDialogBox[0].active);
		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingSingleUpgradesScreen && gw.singleUpgradesScreen[0].active);
		Tap(gw.playFromUpgradesButton);
		Press(single.noBtn);
		// No closes the dialog and clears the shop flag.
		Assert.False(single.woodenDialogBox[0].active || single.goToCoinsShop);

		Press(single.btn4);
		Assert.Equal("0", gw.totalCostForSingleUpgrades.text);
		Assert.False(Ticked(3));
		Tap(gw.playFromUpgradesButton);
		Assert.False(gw.showingSingleUpgradesScreen);
		Assert.Equal(999, PlayerPrefs.GetInt("totalCoins"));
		Assert.False(pm.boughtVoodooUpgrade);
		NoException();
	}

	[Fact]
	public void NextRunChoosesTheSameUpgradesAndOwnedOnesAreFree()
	{
		Scene(3000);
		Tap(gw.singlePlayerButton);
		Press(single.btn1);
		Press(single.btn5);
		Tap(gw.playFromUpgradesButton);
		// 3000 less 1250 for btn1 (500) and btn5 (750).
		Assert.Equal(1750, PlayerPrefs.GetInt("totalCoins"));

		EngineHost.Reset();
		PlayerPrefs.SetInt("extraSpear", 1);
		Scene(3000);
		// The new scene reticks last run's choice: btn1 is ticked, but btn5 is not, since the
		// extra spear is now owned.
		Assert.Equal("500", gw.totalCostForSingleUpgrades.text);
		Assert.True(Ticked(0) && !Ticked(4));
		Tap(gw.singlePlayerButton);
		Press(single.btn5);
		// Pressing an owned upgrade adds nothing to the cost.
		Assert.Equal("500", gw.totalCostForSingleUpgrades.text);
		Tap(gw.playFromUpgradesButton);
		// Only btn1's 500 is spent, yet both upgrades are active for the run.
		Assert.Equal(2500, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(pm.boughtBirdUpgrade && pm.boughtExtraSpearUpgrade);
		NoException();
	}

	[Fact]
	public void TooFewGemsOfferTheShopAndTheDialogHoldsItsUpgrade()
	{
		Scene(0, 15);
		Tap(gw.singlePlayerButton);
		Press(single.btn8);
		Press(unlim.btn7);
		// btn7 costs more than the 15 gems held.
		Assert.Equal("\nNot enough gems!", unlim.titleOnWoodenDialogBox.text);
		Press(unlim.noBtn);
		Assert.False(unlim.woodenDialogBox[0].active);
		Press(unlim.btn7);
		Press(unlim.yesBtn);
		Assert.True(gw.showingInAppPurchaseScreen && gw.inAppPurchaseGui[0].active);
		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingUnlimUpgradesScreen && gw.unlimUpgradesScreen[0].active);

		Press(unlim.btn2);
		Press(unlim.btn1);
		// While the dialog is open, it keeps the upgrade that was pressed first; btn1 does not
		// replace it.
		Assert.Equal("Purchase Unlimited Extra Heart?", unlim.titleOnWoodenDialogBox.text);
		Press(unlim.yesBtn);
		Assert.Equal(0, PlayerPrefs.GetInt("totalGems"));
		Assert.Equal(1, PlayerPrefs.GetInt("heartUpgrade"));
		Assert.Equal(0, PlayerPrefs.GetInt("birdUpgrade", 0));
		Press(unlim.btn2);
		// An owned unlimited upgrade opens no dialog.
		Assert.False(unlim.showingDialogBox);
		NoException();
	}

	[Fact]
	public void InGameShopScreen()
	{
		Scene(0);
		Tap(gw.getCoinsBtnStartScreen);
		Assert.True(gw.inAppPurchaseGui[0].active && !gw.startScreenGui[0].active);
		Assert.Equal("10,000 Coins", gw.coinsAmount1.text);
		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingStartScreen && gw.startScreenGui[0].active && !gw.inAppPurchaseGui[0].active);

		Tap(gw.singlePlayerButton);
		Tap(gw.getCoinsBtnUpgradesScreen);
		Assert.True(gw.showingInAppPurchaseScreen && !gw.singleUpgradesScreen[0].active);
		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingSingleUpgradesScreen && gw.singleUpgradesScreen[0].active);

		Press(single.btn8);
		Tap(gw.getCoinsBtnUpgradesScreen);
		// Opened from the unlimited screen, the shop hides that screen, and closing the shop
		// returns to it.
		Assert.False(gw.unlimUpgradesScreen[0].active);
		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingUnlimUpgradesScreen && gw.unlimUpgradesScreen[0].active);

		Tap(gw.characterSelectBtnFromUpgrades);
		Tap(gw.playFromUpgradesButton);
		// The game-over screen is shown directly, and its shop button returns there on close.
		gw.ActivateGameOverScreen();
		Tap(gw.getCoinsBtnGameOverScreen);
		Assert.True(gw.showingInAppPurchaseScreen && !gw.gameOverGui[0].active);
		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingGameOverScreen && gw.gameOverGui[0].active && !gw.inAppPurchaseGui[0].active);
		NoException();
	}
}
