using UnityEngine;

/// <summary>
/// The upgrades shop. GameWindow holds two: on the single screen the item buttons choose upgrades
/// for the next run, paid in coins when it starts; on the unlimited screen they buy an upgrade for
/// good with gems. Buttons 1-7 follow UpgradeType; button 8 on the single screen opens the unlimited one.
/// </summary>
public class ShopWindowUpgrades : ShopWindow
{
	public GameWindow gameWindow;

	public IndividualUpgradeButton[] upgradeButtons;

	[HideInInspector]
	public int workingPurchaseTotal;

	// All in UpgradeType order, the order of the item buttons, GameWindow's cost texts and ticks.
	private static UpgradeDefinition.UpgradeType[] singleTypes = {
		UpgradeDefinition.UpgradeType.BIRDSINGLE,
		UpgradeDefinition.UpgradeType.HEARTSINGLE,
		UpgradeDefinition.UpgradeType.PIGSINGLE,
		UpgradeDefinition.UpgradeType.VOODOOSINGLE,
		UpgradeDefinition.UpgradeType.EXTRASPEARSINGLE,
		UpgradeDefinition.UpgradeType.LAVABOOTSSINGLE,
		UpgradeDefinition.UpgradeType.MAGICSPEARSINGLE
	};

	private static UpgradeDefinition.UpgradeType[] unlimTypes = {
		UpgradeDefinition.UpgradeType.BIRDUNLIM,
		UpgradeDefinition.UpgradeType.HEARTUNLIM,
		UpgradeDefinition.UpgradeType.PIGUNLIM,
		UpgradeDefinition.UpgradeType.VOODOOUNLIM,
		UpgradeDefinition.UpgradeType.EXTRASPEARUNLIM,
		UpgradeDefinition.UpgradeType.LAVABOOTSUNLIM,
		UpgradeDefinition.UpgradeType.MAGICSPEARUNLIM
	};

	// The keys IndividualUpgradeButton reads for an upgrade owned for good.
	private static string[] unlimKeys = { "birdUpgrade", "heartUpgrade", "pigUpgrade", "voodooUpgrade", "extraSpear", "lavaBoots", "magicSpear" };

	private bool[] chosenUpgrades = new bool[7];

	private int upgradeOffered;

	private bool onUnlimScreen
	{
		get { return gameWindow.shopWindowUpgradesUnlim == this; }
	}

	protected override void Button1Action()
	{
		ItemButton(UpgradeType.BIRD);
	}

	protected override void Button2Action()
	{
		ItemButton(UpgradeType.HEART);
	}

	protected override void Button3Action()
	{
		ItemButton(UpgradeType.PIG);
	}

	protected override void Button4Action()
	{
		ItemButton(UpgradeType.VOODOO);
	}

	protected override void Button5Action()
	{
		ItemButton(UpgradeType.EXTRASPEAR);
	}

	protected override void Button6Action()
	{
		ItemButton(UpgradeType.LAVABOOTS);
	}

	protected override void Button7Action()
	{
		ItemButton(UpgradeType.MAGICSPEAR);
	}

	protected override void Button8Action()
	{
		if (!onUnlimScreen)
		{
			gameWindow.OpenScreen("unlimUpgradesScreen");
		}
	}

	protected override void YesButtonAction()
	{
		if (ableToAffordUnlimUpgrade)
		{
			int cost = UpgradeManager.instance.GetDefinitionByType(unlimTypes[upgradeOffered]).cost;
			PlayerPrefs.SetInt("totalGems", PlayerPrefs.GetInt("totalGems", 0) - cost);
			PlayerPrefs.SetInt(unlimKeys[upgradeOffered], 1);
			ChangeWoodenDialogBoxState(false, false, true);

			gameWindow.shopWindowUpgradesSingle.SetWhichUpgradesHaveBeenBoughtUnlimited();
			gameWindow.shopWindowUpgradesSingle.SetActiveTicks();
			gameWindow.shopWindowUpgradesSingle.DisplayCostsOfAllUpgrades();
			gameWindow.UpdateGUI();
		}
		else if (goToGemsShop)
		{
			goToGemsShop = false;
			ChangeWoodenDialogBoxState(false, false, true);
			gameWindow.SetReturnWindow(GameWindow.ReturnWindows.UNLIMUPGRADES);
			gameWindow.OpenIapWindow();
		}
		else if (goToCoinsShop)
		{
			goToCoinsShop = false;
			ChangeWoodenDialogBoxState(false, false, false);
			gameWindow.SetReturnWindow(GameWindow.ReturnWindows.SINGLEUPGRADES);
			gameWindow.OpenIapWindow();
		}
	}

	protected override void NoButtonAction()
	{
		goToGemsShop = false;
		goToCoinsShop = false;
		ChangeWoodenDialogBoxState(false, false, true);
	}

	/// <summary>
	/// An upgrade owned for good is never chosen again: it is always on.
	/// </summary>
	private void ItemButton(UpgradeType upgrade)
	{
		int i = (int)upgrade;
		if (IsOwnedUnlimited(i))
			return;

		if (onUnlimScreen)
		{
			UpgradeDefinition definition = UpgradeManager.instance.GetDefinitionByType(unlimTypes[i]);
			if (PlayerPrefs.GetInt("totalGems", 0) >= definition.cost)
			{
				upgradeOffered = i;
				ableToAffordUnlimUpgrade = true;
				ChangeWoodenDialogBoxState(true, true, true, definition);
			}
			else
			{
				ChangeWoodenDialogBoxState(true, false, true);
			}
		}
		else
		{
			chosenUpgrades[i] = !chosenUpgrades[i];
			UpdateWorkingPurchaseTotal();
			SetActiveTicks();
			DisplayCostsOfAllUpgrades();
		}
	}

	private bool IsOwnedUnlimited(int i)
	{
		return PlayerPrefs.GetInt(unlimKeys[i], 0) == 1 || PlayerPrefs.GetInt("unlockedAllUpgrades", 0) == 1;
	}

	private void UpdateWorkingPurchaseTotal()
	{
		workingPurchaseTotal = 0;
		for (int i = 0; i < chosenUpgrades.Length; i++)
		{
			if (chosenUpgrades[i])
			{
				workingPurchaseTotal += UpgradeManager.instance.GetDefinitionByType(singleTypes[i]).cost;
			}
		}
	}

	public void SetWhichUpgradesHaveBeenBoughtUnlimited()
	{
		for (int i = 0; i < upgradeButtons.Length; i++)
		{
			upgradeButtons[i].SetBg();
		}
		for (int i = 0; i < chosenUpgrades.Length; i++)
		{
			if (IsOwnedUnlimited(i))
			{
				chosenUpgrades[i] = false;
			}
		}
		UpdateWorkingPurchaseTotal();
	}

	public void ActivateUpgradesUsedLastGame()
	{
		for (int i = 0; i < chosenUpgrades.Length; i++)
		{
			chosenUpgrades[i] = PlayerPrefs.GetInt(unlimKeys[i] + "UsedLastGame", 0) == 1 && !IsOwnedUnlimited(i);
		}
		UpdateWorkingPurchaseTotal();
	}

	public void SetActiveTicks()
	{
		for (int i = 0; i < gameWindow.singleUpgradeTicks.Length; i++)
		{
			gameWindow.EnableRenderersRecursively(gameWindow.singleUpgradeTicks[i].transform, chosenUpgrades[i]);
		}
	}

	public void DisplayCostsOfAllUpgrades()
	{
		tk2dTextMesh[] singleCosts = { gameWindow.upgradeCost1, gameWindow.upgradeCost2, gameWindow.upgradeCost3, gameWindow.upgradeCost4, gameWindow.upgradeCost5, gameWindow.upgradeCost6, gameWindow.upgradeCost7 };
		tk2dTextMesh[] unlimCosts = { gameWindow.upgradeUnlimGemsCost1, gameWindow.upgradeUnlimGemsCost2, gameWindow.upgradeUnlimGemsCost3, gameWindow.upgradeUnlimGemsCost4, gameWindow.upgradeUnlimGemsCost5, gameWindow.upgradeUnlimGemsCost6, gameWindow.upgradeUnlimGemsCost7 };

		for (int i = 0; i < singleTypes.Length; i++)
		{
			int singleCost = UpgradeManager.instance.GetDefinitionByType(singleTypes[i]).cost;
			int unlimCost = UpgradeManager.instance.GetDefinitionByType(unlimTypes[i]).cost;
			singleCosts[i].text = singleCost.ToString();
			singleCosts[i].Commit();
			unlimCosts[i].text = unlimCost.ToString();
			unlimCosts[i].Commit();
		}

		gameWindow.totalCostForSingleUpgrades.text = workingPurchaseTotal.ToString();
		gameWindow.totalCostForSingleUpgrades.Commit();
	}

	/// <summary>
	/// Takes the coins for the chosen upgrades and hands them, with the ones owned for good, to
	/// the player. Too few coins leaves everything as it was and offers the coins shop.
	/// </summary>
	public bool CanBuyAllSingleUpgrades()
	{
		int coins = PlayerPrefs.GetInt("totalCoins", 0);
		if (coins < workingPurchaseTotal)
		{
			ChangeWoodenDialogBoxState(true, false, false);
			return false;
		}

		PlayerPrefs.SetInt("totalCoins", coins - workingPurchaseTotal);
		for (int i = 0; i < chosenUpgrades.Length; i++)
		{
			PlayerPrefs.SetInt(unlimKeys[i] + "UsedLastGame", chosenUpgrades[i] ? 1 : 0);
		}

		PlayerMovement playerMovement = gameWindow.playerMovement;
		playerMovement.boughtBirdUpgrade = HasUpgrade(UpgradeType.BIRD);
		playerMovement.boughtHeartUpgrade = HasUpgrade(UpgradeType.HEART);
		playerMovement.boughtPigUpgrade = HasUpgrade(UpgradeType.PIG);
		playerMovement.boughtVoodooUpgrade = HasUpgrade(UpgradeType.VOODOO);
		playerMovement.boughtExtraSpearUpgrade = HasUpgrade(UpgradeType.EXTRASPEAR);
		playerMovement.boughtLavaBootsUpgrade = HasUpgrade(UpgradeType.LAVABOOTS);
		playerMovement.boughtMagicSpearUpgrade = HasUpgrade(UpgradeType.MAGICSPEAR);
		return true;
	}

	private bool HasUpgrade(UpgradeType upgrade)
	{
		return chosenUpgrades[(int)upgrade] || IsOwnedUnlimited((int)upgrade);
	}
}
