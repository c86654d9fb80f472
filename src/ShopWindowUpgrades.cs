/*
 * Each of the seven upgrade slots is tracked by the same index across singleTypes, unlimTypes,
 * unlimKeys, chosenUpgrades and GameWindow's cost texts and ticks. PlayerPrefs holds the coin and
 * gem totals, the owned-for-good flags and the last run's picks, and a slot owned for good is
 * never toggled or charged. On the single screen every change to chosenUpgrades is followed by a
 * new total and a redraw, and CanBuyAllSingleUpgrades later charges the coins and passes the
 * result to PlayerMovement. On the unlimited screen ItemButton prices a slot and opens a yes/no
 * dialog, and YesButtonAction takes the gems and refreshes the single screen's instance.
 */
using UnityEngine;

/// <summary>
/// The upgrades shop. GameWindow holds two: on the single screen the item buttons choose upgrades
/// for the next run, paid in coins when it starts; on the unlimited screen they buy an upgrade for
/// good with gems. Buttons 1-7 follow UpgradeType; button 8 on the single screen opens the unlimited one.
/// </summary>
public class ShopWindowUpgrades : ShopWindow
{
    /// <summary>
    /// Both instances point at the same GameWindow, and which of its two shop fields holds this
    /// instance decides the screen.
    /// </summary>
    public GameWindow gameWindow;

    /// <summary>
    /// Their backgrounds are redrawn after a purchase for good.
    /// </summary>
    public IndividualUpgradeButton[] upgradeButtons;

    /// <summary>
    /// The coin sum of the ticked single upgrades, rebuilt from chosenUpgrades by
    /// UpdateWorkingPurchaseTotal after each change.
    /// </summary>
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

    /// <summary>
    /// Holds one flag per slot for the next run's picks; only the single screen's instance toggles
    /// it.
    /// </summary>
    private bool[] chosenUpgrades = new bool[ShopWindowUpgrades.singleTypes.Length];

    /// <summary>
    /// Holds the slot priced in the gem dialog, so that YesButtonAction charges the same upgrade.
    /// </summary>
    private int upgradeOffered;

    /// <summary>
    /// This is a reference comparison: the instance stored as shopWindowUpgradesUnlim is the
    /// unlimited screen, and any other instance acts as the single one.
    /// </summary>
    private bool onUnlimScreen
    {
        get { return this.gameWindow.shopWindowUpgradesUnlim == this; }
    }

    /// <summary>
    /// Each item button maps to one slot, and the enum value cast to int must be 0 to 6 to index
    /// the seven-entry arrays.
    /// </summary>
    protected override void Button1Action()
    {
        this.ItemButton(UpgradeType.BIRD);
    }

    protected override void Button2Action()
    {
        this.ItemButton(UpgradeType.HEART);
    }

    protected override void Button3Action()
    {
        this.ItemButton(UpgradeType.PIG);
    }

    protected override void Button4Action()
    {
        this.ItemButton(UpgradeType.VOODOO);
    }

    protected override void Button5Action()
    {
        this.ItemButton(UpgradeType.EXTRASPEAR);
    }

    protected override void Button6Action()
    {
        this.ItemButton(UpgradeType.LAVABOOTS);
    }

    protected override void Button7Action()
    {
        this.ItemButton(UpgradeType.MAGICSPEAR);
    }

    protected override void Button8Action()
    {
        if (!this.onUnlimScreen)
        {
            this.gameWindow.OpenScreen("unlimUpgradesScreen");
        }
    }

    protected override void YesButtonAction()
    {
        // The branches are exclusive and tried in this order, so a pending affordable offer wins
        // over either shop redirect.
        if (this.ableToAffordUnlimUpgrade)
        {
            int cost = UpgradeManager.instance.GetDefinitionByType(ShopWindowUpgrades.unlimTypes[this.upgradeOffered]).cost;
            // With 50 gems and a cost of 30, 20 gems remain.
            PlayerPrefs.SetInt("totalGems", PlayerPrefs.GetInt("totalGems", 0) - cost);
            // IsOwnedUnlimited reads this same key, so the slot counts as owned from now on.
            PlayerPrefs.SetInt(ShopWindowUpgrades.unlimKeys[this.upgradeOffered], 1);
            this.ChangeWoodenDialogBoxState(false, false, true);

            // The purchase happens on the unlimited instance but must show on the single one: the
            // slot is unticked and the total rebuilt first, then ticks and costs are redrawn, so
            // the displayed total already leaves the new upgrade out.
            this.gameWindow.shopWindowUpgradesSingle.SetWhichUpgradesHaveBeenBoughtUnlimited();
            this.gameWindow.shopWindowUpgradesSingle.SetActiveTicks();
            this.gameWindow.shopWindowUpgradesSingle.DisplayCostsOfAllUpgrades();
            this.gameWindow.UpdateGUI();
        }
        else if (this.goToGemsShop)
        {
            this.goToGemsShop = false;
            this.ChangeWoodenDialogBoxState(false, false, true);
            // Tells GameWindow which upgrades screen to return to after the purchase window.
            this.gameWindow.SetReturnWindow(GameWindow.ReturnWindows.UNLIMUPGRADES);
            this.gameWindow.OpenIapWindow();
        }
        else if (this.goToCoinsShop)
        {
            this.goToCoinsShop = false;
            this.ChangeWoodenDialogBoxState(false, false, false);
            // A coin shortfall is raised from the single screen, so the return goes there.
            this.gameWindow.SetReturnWindow(GameWindow.ReturnWindows.SINGLEUPGRADES);
            this.gameWindow.OpenIapWindow();
        }
    }

    protected override void NoButtonAction()
    {
        // Clears both pending redirects so that a later Yes cannot open the purchase window.
        this.goToGemsShop = false;
        this.goToCoinsShop = false;
        this.ChangeWoodenDialogBoxState(false, false, true);
    }

    /// <summary>
    /// An upgrade owned for good is never chosen again: it is always on.
    /// </summary>
    private void ItemButton(UpgradeType upgrade)
    {
        int i = (int)upgrade;
        // This is checked before the screen branch, so an owned slot neither toggles nor opens the
        // gem dialog.
        if (this.IsOwnedUnlimited(i))
        {
            return;
        }

        if (this.onUnlimScreen)
        {
            UpgradeDefinition definition = UpgradeManager.instance.GetDefinitionByType(ShopWindowUpgrades.unlimTypes[i]);
            // An equal amount is enough: 30 gems pay a cost of 30.
            if (PlayerPrefs.GetInt("totalGems", 0) >= definition.cost)
            {
                this.upgradeOffered = i;
                this.ableToAffordUnlimUpgrade = true;
                this.ChangeWoodenDialogBoxState(true, true, true, definition);
            }
            else
            {
                this.ChangeWoodenDialogBoxState(true, false, true);
            }
        }
        else
        {
            // A press flips the slot; the total is rebuilt before the ticks and costs are redrawn,
            // so the shown total matches the ticks.
            this.chosenUpgrades[i] = !this.chosenUpgrades[i];
            this.UpdateWorkingPurchaseTotal();
            this.SetActiveTicks();
            this.DisplayCostsOfAllUpgrades();
        }
    }

    private bool IsOwnedUnlimited(int i)
    {
        // When unlockedAllUpgrades is 1, every slot counts as owned for good.
        return PlayerPrefs.GetInt(ShopWindowUpgrades.unlimKeys[i], 0) == 1 || PlayerPrefs.GetInt("unlockedAllUpgrades", 0) == 1;
    }

    private void UpdateWorkingPurchaseTotal()
    {
        // The total starts from zero each time: with bird at, say, 100 and pig at 150 ticked, it
        // becomes 250.
        this.workingPurchaseTotal = 0;
        for (int i = 0; i < this.chosenUpgrades.Length; i++)
        {
            if (this.chosenUpgrades[i])
            {
                this.workingPurchaseTotal += UpgradeManager.instance.GetDefinitionByType(ShopWindowUpgrades.singleTypes[i]).cost;
            }
        }
    }

    public void SetWhichUpgradesHaveBeenBoughtUnlimited()
    {
        for (int i = 0; i < this.upgradeButtons.Length; i++)
        {
            this.upgradeButtons[i].SetBg();
        }
        for (int i = 0; i < this.chosenUpgrades.Length; i++)
        {
            if (this.IsOwnedUnlimited(i))
            {
                // This keeps a slot owned for good from also being charged in coins.
                this.chosenUpgrades[i] = false;
            }
        }
        this.UpdateWorkingPurchaseTotal();
    }

    public void ActivateUpgradesUsedLastGame()
    {
        for (int i = 0; i < this.chosenUpgrades.Length; i++)
        {
            // Restores the picks that CanBuyAllSingleUpgrades saved for the last run, leaving out
            // any slot owned for good since then.
            this.chosenUpgrades[i] = PlayerPrefs.GetInt(ShopWindowUpgrades.unlimKeys[i] + "UsedLastGame", 0) == 1 && !this.IsOwnedUnlimited(i);
        }
        this.UpdateWorkingPurchaseTotal();
    }

    public void SetActiveTicks()
    {
        // The loop is bounded by GameWindow's tick count but indexes chosenUpgrades, so there can
        // be at most seven ticks.
        for (int i = 0; i < this.gameWindow.singleUpgradeTicks.Length; i++)
        {
            this.gameWindow.EnableRenderersRecursively(this.gameWindow.singleUpgradeTicks[i].transform, this.chosenUpgrades[i]);
        }
    }

    public void DisplayCostsOfAllUpgrades()
    {
        // Both arrays are in slot order, so index i pairs each text with singleTypes[i] and
        // unlimTypes[i].
        tk2dTextMesh[] singleCosts = { this.gameWindow.upgradeCost1, this.gameWindow.upgradeCost2, this.gameWindow.upgradeCost3, this.gameWindow.upgradeCost4, this.gameWindow.upgradeCost5, this.gameWindow.upgradeCost6, this.gameWindow.upgradeCost7 };
        tk2dTextMesh[] unlimCosts = { this.gameWindow.upgradeUnlimGemsCost1, this.gameWindow.upgradeUnlimGemsCost2, this.gameWindow.upgradeUnlimGemsCost3, this.gameWindow.upgradeUnlimGemsCost4, this.gameWindow.upgradeUnlimGemsCost5, this.gameWindow.upgradeUnlimGemsCost6, this.gameWindow.upgradeUnlimGemsCost7 };

        for (int i = 0; i < ShopWindowUpgrades.singleTypes.Length; i++)
        {
            int singleCost = UpgradeManager.instance.GetDefinitionByType(ShopWindowUpgrades.singleTypes[i]).cost;
            int unlimCost = UpgradeManager.instance.GetDefinitionByType(ShopWindowUpgrades.unlimTypes[i]).cost;
            singleCosts[i].text = singleCost.ToString();
            // Commit is needed after each text change for the mesh to show the new text.
            singleCosts[i].Commit();
            unlimCosts[i].text = unlimCost.ToString();
            unlimCosts[i].Commit();
        }

        this.gameWindow.totalCostForSingleUpgrades.text = this.workingPurchaseTotal.ToString();
        this.gameWindow.totalCostForSingleUpgrades.Commit();
    }

    /// <summary>
    /// Takes the coins for the chosen upgrades and hands them, with the ones owned for good, to
    /// the player. Too few coins leaves everything as it was and offers the coins shop.
    /// </summary>
    public bool CanBuyAllSingleUpgrades()
    {
        int coins = PlayerPrefs.GetInt("totalCoins", 0);
        // Strictly fewer coins fail: 90 coins against a total of 100 return false and write
        // nothing.
        if (coins < this.workingPurchaseTotal)
        {
            this.ChangeWoodenDialogBoxState(true, false, false);
            return false;
        }

        // The saved UsedLastGame flags are what ActivateUpgradesUsedLastGame reads to restore
        // these picks next time.
        PlayerPrefs.SetInt("totalCoins", coins - this.workingPurchaseTotal);
        for (int i = 0; i < this.chosenUpgrades.Length; i++)
        {
            PlayerPrefs.SetInt(ShopWindowUpgrades.unlimKeys[i] + "UsedLastGame", this.chosenUpgrades[i] ? 1 : 0);
        }

        PlayerMovement playerMovement = this.gameWindow.playerMovement;
        // Slots owned for good are granted here too, though no coins were charged for them.
        playerMovement.boughtBirdUpgrade = this.HasUpgrade(UpgradeType.BIRD);
        playerMovement.boughtHeartUpgrade = this.HasUpgrade(UpgradeType.HEART);
        playerMovement.boughtPigUpgrade = this.HasUpgrade(UpgradeType.PIG);
        playerMovement.boughtVoodooUpgrade = this.HasUpgrade(UpgradeType.VOODOO);
        playerMovement.boughtExtraSpearUpgrade = this.HasUpgrade(UpgradeType.EXTRASPEAR);
        playerMovement.boughtLavaBootsUpgrade = this.HasUpgrade(UpgradeType.LAVABOOTS);
        playerMovement.boughtMagicSpearUpgrade = this.HasUpgrade(UpgradeType.MAGICSPEAR);
        return true;
    }

    private bool HasUpgrade(UpgradeType upgrade)
    {
        return this.chosenUpgrades[(int)upgrade] || this.IsOwnedUnlimited((int)upgrade);
    }
}
