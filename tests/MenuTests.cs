/*
 * Drives the new main menu window: each test builds a menu with Make, advances frames with
 * EngineHost.Step or Seconds, and presses buttons with Tap. It then checks PlayerPrefs, widget
 * texts, the levels loaded and the lines EngineHost printed. Settings replaces the global
 * GameSettings definition with one parsed from JSON. For that reason the definition in place at
 * construction is kept and put back in Dispose, so one test's settings never reach the next.
 */
using System;
using System.Collections.Generic;
using Chartboost;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	/// <summary>
	/// The definition in place when the test object was made; Dispose restores it.
	/// </summary>
	GameSettingsDefinition shipped;

	public MenuTests()
	{
		shipped = GameSettings.instance.definition;
	}

	public override void Dispose()
	{
		// Restored before base.Dispose, so the shared GameSettings instance is back to its
		// starting definition whatever a test replaced.
		GameSettings.instance.definition = shipped;
		base.Dispose();
	}

	static void Settings(string json)
	{
		// A fresh definition is made before parsing, so keys the JSON omits keep a new
		// definition's values rather than those of the one it replaces.
		GameSettings.instance.definition = new GameSettingsDefinition();
		GameSettings.instance.definition.PopulateFromJSON(new JSONWrapper(json));
	}

	static string[] Labels(MainMenuWindowNew menu)
	{
		// The order matches the asserts below: sound effects, music, instructions.
		return new[] { menu.sfxOnOff.text, menu.musicOnOff.text, menu.instructionsOnOff.text };
	}

	[Fact]
	public void MenuOptions()
	{
		// Music is stored as off, so after the first frame the music source must be muted and the
		// effects source not.
		PlayerPrefs.SetInt("music", 0);
		AudioSource sfx = new GameObject("jump").AddComponent<AudioSource>();
		AudioSource music = new GameObject("theme").AddComponent<AudioSource>();
		GameObject panel = new GameObject("optionsPanel");
		panel.SetActive(false);
		MainMenuWindowNew menu = Make<MainMenuWindowNew>(m => {
			m.audioMuting = Make<AudioMuting>(a => a.music = music);
			m.optionsGui = new[] { panel };
		});
		// One frame lets the menu and muting components start and read the stored preferences.
		EngineHost.Step(1);
		Assert.True(music.mute);
		Assert.False(sfx.mute);

		Tap(menu.optionsButton);
		Assert.True(panel.active);
		Assert.Equal(new[] { "On", "Off", "On" }, Labels(menu));
		// Opening options asks for an interstitial. With none delivered, the printed line carries
		// the none-cached suffix.
		Assert.Contains("Chartboost: showInterstitial default (none cached)", EngineHost.output);

		// Each button flips its setting. Effects and instructions go from on to off and music from
		// off to on, both in the labels and in PlayerPrefs as 0 or 1.
		Tap(menu.sfxBtn);
		Tap(menu.musicBtn);
		Tap(menu.instructionsBtn);
		Assert.Equal(new[] { "Off", "On", "Off" }, Labels(menu));
		Assert.Equal(new[] { 0, 1, 0 }, new[] { PlayerPrefs.GetInt("sfx"), PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("instructions") });
		Assert.True(sfx.mute);
		Assert.False(music.mute);

		Tap(menu.xClose);
		Assert.False(menu.showingOptionsScreen);
		Assert.False(panel.active);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void MenuNavigation()
	{
		GlobalCameraInputHandler camera = Make<GlobalCameraInputHandler>();
		MainMenuWindowNew menu = Make<MainMenuWindowNew>();
		GameLoadingWindowFromMainMenu loading = null;
		GameWindow game = null;
		EngineHost.scenes["GameLoadingWindowFromMainMenu"] = () => loading = Make<GameLoadingWindowFromMainMenu>();
		EngineHost.scenes["GameWindowNew"] = () => game = Make<GameWindow>();
		PlayerPrefs.SetFloat("bestScore", 300f);
		EngineHost.Step(1);

		// Delivering an interstitial first makes the shop tap print the show line without the
		// none-cached suffix.
		CBBinding.DeliverInterstitial("default");
		Tap(menu.shopButton);
		Assert.Contains("Chartboost: showInterstitial default", EngineHost.output);
		Tap(menu.moreGamesButton);
		Assert.True(Printed("Chartboost: showMoreApps"));
		// Reset removes the best score and writes balances of 150 gems and 50000 coins.
		Tap(menu.resetPlayerPrefsButton);
		Assert.Equal(150, PlayerPrefs.GetInt("totalGems"));
		Assert.Equal(50000, PlayerPrefs.GetInt("totalCoins"));
		Assert.False(PlayerPrefs.HasKey("bestScore"));

		// The second tap must not start another load: only two levels are recorded, the loader and
		// then the game.
		Tap(menu.playButton);
		Tap(menu.playButton);
		// Camera input is off while the scenes change and back on once the game window is the only
		// window.
		Assert.False(camera.enabled);
		Seconds(0.5f);
		Assert.Equal(new[] { "GameLoadingWindowFromMainMenu", "GameWindowNew" }, EngineHost.levels);
		// Unity's overloaded == reports destroyed objects as null, so this shows the menu and the
		// loader were destroyed by the scene changes.
		Assert.True(menu == null);
		Assert.True(loading == null);
		Assert.Equal(new Window[] { game }, WindowManager.defaultManager.windows);
		Assert.True(camera.enabled);

		Tap(Make<MainMenuWindowNew>().leaderboardBtn);
		Assert.Equal("CBTestScene", EngineHost.levels[2]);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void MoreGamesFollowsTheSettings()
	{
		MainMenuWindowNew menu = Make<MainMenuWindowNew>();
		// With the ad library turned off, more games opens a URL instead: the configured one for
		// the external type and a store address for the store type.
		Settings("{\"chartboostEnabled\": false, \"moreGamesType\": \"external\", \"moreGamesURL\": \"http://games.example/more\"}");
		Tap(menu.moreGamesButton);
		Settings("{\"chartboostEnabled\": false, \"moreGamesType\": \"store\"}");
		Tap(menu.moreGamesButton);
		Assert.Equal(2, EngineHost.output.FindAll(l => l.StartsWith("OpenURL")).Count);
		Assert.Contains("OpenURL: http://games.example/more", EngineHost.output);
		Assert.True(Printed("OpenURL: https://itunes.apple.com/"));
		Assert.False(Printed("showMoreApps"));
	}

	[Fact]
	public void OpenOptionsTakeTheMenuButtons()
	{
		MainMenuWindowNew menu = Make<MainMenuWindowNew>(m => m.audioMuting = Make<AudioMuting>());
		EngineHost.scenes["GameLoadingWindowFromMainMenu"] = () => Make<GameLoadingWindowFromMainMenu>();
		EngineHost.Step(1);
		// With options closed, the effects button neither changes the stored 1 nor sets its label.
		Tap(menu.sfxBtn);
		Tap(menu.xClose);
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		Assert.Equal("", menu.sfxOnOff.text);

		// Two taps must leave options open, since the menu buttons tapped next are expected to do
		// nothing.
		Tap(menu.optionsButton);
		Tap(menu.optionsButton);
		PlayerPrefs.SetInt("totalCoins", 7);
		foreach (InputElement button in new[] { menu.playButton, menu.shopButton, menu.moreGamesButton, menu.resetPlayerPrefsButton }) {
			Tap(button);
		}
		Seconds(0.5f);
		Assert.Empty(EngineHost.levels);
		Assert.Equal(7, PlayerPrefs.GetInt("totalCoins"));
		// Only the interstitial printed when options opened appears; the shop tap adds none.
		Assert.Single(EngineHost.output.FindAll(l => l.StartsWith("Chartboost: showInterstitial")));
		Assert.False(Printed("showMoreApps"));

		// Once closed, the effects button still leaves its value alone, but play works again.
		Tap(menu.xClose);
		Tap(menu.sfxBtn);
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		Tap(menu.playButton);
		Seconds(0.5f);
		Assert.Equal("GameLoadingWindowFromMainMenu", EngineHost.levels[0]);
	}

	[Fact]
	public void OptionsAlertOnlyWhenTheSettingsNameIt()
	{
		MainMenuWindowNew menu = Make<MainMenuWindowNew>();
		Tap(menu.optionsButton);
		Assert.False(Printed("Etcetera"));
		Tap(menu.xClose);

		// Only the alert named OptionsAlert is shown, printed with its title, message and buttons;
		// the one named Other is ignored.
		Settings("{\"alerts\": [{\"name\": \"Other\", \"title\": \"No\"}, {\"name\": \"OptionsAlert\", \"title\": \"Hi\", \"message\": \"Rate us\", \"buttons\": [\"Yes\", \"Later\"]}]}");
		Tap(menu.optionsButton);
		Assert.Equal(new[] { "Etcetera: alert Hi | Rate us [Yes, Later]" }, EngineHost.output.FindAll(l => l.StartsWith("Etcetera")));
	}

	[Fact]
	public void OverlayTurnsTheMenusCameraInputOff()
	{
		List<string> seen = new List<string>();
		GlobalCameraInputHandler camera = Make<GlobalCameraInputHandler>();
		// Records the action names the camera handler raises, to show whether the pointer reached
		// it.
		camera.inputAction += (e, a, i) => seen.Add(a.ToString());
		Make<MainMenuWindowNew>(m => m.globalCameraInputHandler = camera);
		EngineHost.Step(1);

		// While the overlay is open, a full press and release must raise nothing; once it closes,
		// the same press raises DOWN then UP.
		DallenexOverlay.Open();
		EngineHost.PointerDown(new Vector3(100, 50, 0));
		EngineHost.Step(1);
		EngineHost.PointerUp();
		EngineHost.Step(1);
		Assert.Empty(seen);

		DallenexOverlay.Close();
		EngineHost.PointerDown(new Vector3(100, 50, 0));
		EngineHost.Step(1);
		EngineHost.PointerUp();
		EngineHost.Step(1);
		Assert.Equal(new[] { "DOWN", "UP" }, seen);
	}
}
