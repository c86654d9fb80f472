/*
 * Tests of GameSettings: initialisation, the default values it provides, and how a JSON definition
 * overrides them. They cover store amounts, named Default values, unit and upgrade definitions,
 * and a fall back to defaults when the JSON is broken or empty. Settings replaces the definition's
 * contents in place, and Dispose rebuilds the settings so later tests start from the defaults.
 */
using UnityEngine;
using Xunit;

public class GameSettingsTests : HostTest
{
	public override void Dispose()
	{
		GameSettings.instance = null;
		GameSettings.Init();
		base.Dispose();
	}

	static void Settings(string json)
	{
		GameSettings.instance.definition.PopulateFromJSON(new JSONWrapper(json));
	}

	[Fact]
	public void GameSettingsAndTunedValues()
	{
		int raised = 0;
		GameSettings.GameSettingsDelegate count = () => raised++;
		GameSettings.gameSettingsUpdated += count;
		GameSettings.instance = null;
		// After clearing the instance, two calls to Init are expected to raise the update event
		// once.
		GameSettings.Init();
		GameSettings.Init();
		GameSettings.gameSettingsUpdated -= count;
		Assert.Equal(1, raised);

		GameSettingsDefinition settings = GameSettings.instance.definition;
		Assert.True(settings.ixveroEnabled && settings.tapJoyEnabled && settings.chartboostEnabled);
		Assert.Equal("external", (string)settings.moreGamesType);
		Assert.True(settings.data.GetBool("GlobalRankEnabled", false));
		Assert.NotEmpty(GameSettings.instance.buildSettings.dallenex.instanceId);
		IxveroItem item = new IxveroItem();
		Assert.True(settings.GetIxveroItem(ref item, "CharUnlockFailed2") && item.IsValid());

		Assert.Equal(10000, (int)StoreHandler.amountOfCoins1);
		// moreGamesURL comes from the settings, not from the "none" default.
		Assert.Equal("http://moregames.example/", (string)new DefaultString { name = "moreGamesURL", defaultedValue = "none" });
		Assert.True(new DefaultBool { name = "GlobalRankEnabled" });
		Assert.Equal(0.25f, new DefaultFloat { name = "spawnChanceRock", defaultedValue = 0.25f });

		// CHAR23 is the character at index 22 on the select screen, shown as Voodoo Vince with 2
		// lives, 3 spears and a cost of 75000.
		UnitDefinition unit = UnitManager.instance.GetDefinitionByType(UnitDefinition.UnitType.CHAR23);
		Assert.Equal(UnitDefinition.UnitType.CHAR23, unit.type);
		Assert.Equal("Voodoo Vince", (string)unit.nameOfChar);
		Assert.True(unit.male);
		Assert.Equal(new[] { 75000, 3, 2 }, new int[] { unit.cost, unit.maxSpears, unit.lives });
		UpgradeDefinition upgrade = UpgradeManager.instance.GetDefinitionByType(UpgradeDefinition.UpgradeType.HEARTUNLIM);
		Assert.Equal(UpgradeDefinition.UpgradeType.HEARTUNLIM, upgrade.type);
		Assert.True(upgrade.gems);
		Assert.Equal(15, (int)upgrade.cost);
	}

	[Fact]
	public void SettingsOverrideDefaultsAndDataWhateverTheirForm()
	{
		// Numbers and numeric strings override. "lots" cannot be read, so amountOfCoins3 keeps
		// 250000, and the absent amountOfCoins4 keeps 500000.
		Settings("{\"amountOfCoins1\": 20000, \"amountOfCoins2\": \"30000\", \"amountOfCoins3\": \"lots\", \"spawnChanceRock\": 0.5, \"GlobalRankEnabled\": false, \"moreGamesURL\": null, \"CHAR3_cost\": 1234, \"LAVABOOTSUNLIM_gems\": false}");
		Assert.Equal(new[] { 20000, 30000, 250000, 500000 }, new int[] { StoreHandler.amountOfCoins1, StoreHandler.amountOfCoins2, StoreHandler.amountOfCoins3, StoreHandler.amountOfCoins4 });
		Assert.Equal(0.5f, new DefaultFloat { name = "spawnChanceRock", defaultedValue = 0.25f });
		Assert.False(new DefaultBool { name = "GlobalRankEnabled", defaultedValue = true });
		// A null value falls back to the Default's own value.
		Assert.Equal("none", (string)new DefaultString { name = "moreGamesURL", defaultedValue = "none" });
		// Per-type keys such as CHAR3_cost and LAVABOOTSUNLIM_gems change only that definition;
		// PIGUNLIM keeps its gems flag.
		Assert.Equal(1234, (int)UnitManager.instance.GetDefinitionByType(UnitDefinition.UnitType.CHAR3).cost);
		Assert.False(UpgradeManager.instance.GetDefinitionByType(UpgradeDefinition.UpgradeType.LAVABOOTSUNLIM).gems);
		Assert.True(UpgradeManager.instance.GetDefinitionByType(UpgradeDefinition.UpgradeType.PIGUNLIM).gems);
	}

	[Fact]
	public void BrokenOrEmptySettingsFallBackToDefaults()
	{
		// Empty text, invalid JSON, an array, and an object with a wrongly typed tracking value
		// and empty alerts are each expected to leave the defaults in place.
		foreach (string text in new[] { "", "not json {", "[1, 2]", "{\"tracking\": 5, \"alerts\": {}}" }) {
			Settings(text);
			IxveroItem item = new IxveroItem();
			AlertGroupDefinition alert = new AlertGroupDefinition();
			Assert.False(GameSettings.instance.definition.GetIxveroItem(ref item, "newSession"));
			Assert.False(GameSettings.instance.definition.GetAlert(ref alert, "NeedMoreCoinsToBuyCharacterAlert"));
			// A failed lookup leaves the item's campaign ID at -1.
			Assert.Equal(-1, item.campaignID);
			Assert.Equal(35, (int)StoreHandler.amountOfGems1);
			Assert.True(new DefaultBool { name = "GlobalRankEnabled", defaultedValue = true });
			Assert.Equal(1, (int)UnitManager.instance.GetDefinitionByType(UnitDefinition.UnitType.CHAR1).maxSpears);
		}
	}
}
