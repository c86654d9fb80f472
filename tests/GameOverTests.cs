/*
 * Tests of a single-player run from the first frame to the game-over screen. They cover the
 * instruction steps, the game-over figures and saved coins, playing again with an interstitial,
 * resurrection carrying the score and upgrades, and the multiplayer coin gate on the game-over
 * screen. Until steps frames until a condition holds and then asserts it, so each test waits for
 * events without fixed frame counts.
 */
using System;
using UnityEngine;
using Xunit;

public class GameOverTests : HostTest
{
	internal static void Until(Func<bool> shown)
	{
		// Up to 600 frames, which is 10 s at 60 per second. The assert after the loop makes a
		// timeout fail the test.
		for (int f = 0; f < 600 && !shown(); f++) {
			EngineHost.Step(1);
		}
		Assert.True(shown());
	}

	[Fact]
	public void Instructions()
	{
		GameWindow gw = RunScene.Play();
		PlayerMovement pm = gw.playerMovement;
		// No instructions value is set, so instructions are on for this run.
		Assert.True(pm.instructionsOn);
		Until(() => gw.showingInstructions1Left);
		float x = pm.transform.position.x;
		Seconds(1);
		Assert.True(pm.gamePaused && gw.instructionsGui1Right[0].active);
		// While paused the player does not move during the second.
		Assert.Equal(x, pm.transform.position.x);
		Tap(gw.pauseBtn);
		// The pause menu does not open while instructions are shown.
		Assert.False(gw.pauseMenuGui[0].active);
		Tap(gw.instructionsBtnLeft1);
		Assert.True(pm.gamePaused);
		// Only the right button of the first step resumes play.
		Tap(gw.instructionsBtnRight1);
		Assert.False(pm.gamePaused);

		Until(() => gw.showingInstructions2);
		Assert.True(pm.gamePaused && gw.instructionsGuiThumb[0].active);
		Tap(gw.instructionsBtnLeft2);
		Until(() => gw.showingInstructions3);
		// Each instruction step is passed by doing its action once: one jump, then one double
		// jump, with no spears thrown.
		Assert.Equal(1, pm.jumpNumber);
		Tap(gw.instructionsBtnLeft3);
		Until(() => gw.showingInstructions4);
		Assert.Equal(1, pm.doubleJumpNumber);
		Tap(gw.instructionsBtnRight4);
		Until(() => gw.showingInstructions5);
		Assert.Equal(0, pm.numberOfSpears);
		Tap(gw.instructionsBtnLeft4);
		Until(() => gw.showingInstructions6);
		Tap(gw.instructionsBtnLeft5);
		Until(() => !pm.instructionsOn);
		// Finishing the instructions saves 0, so later runs skip them.
		Assert.Equal(0, PlayerPrefs.GetInt("instructions", 1));
		Assert.False(pm.died || pm.gamePaused);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void GameOver()
	{
		PlayerPrefs.SetInt("instructions", 0);
		PlayerPrefs.SetInt("totalCoins", 1000);
		GameWindow.impressionCount = 0;
		// No impressions yet and a last interstitial a day ago.
		GameWindow.lastCbInterTime = DateTime.UtcNow.AddDays(-1);
		GameWindow gw = RunScene.Play();
		PlayerMovement pm = gw.playerMovement;
		Until(() => gw.showingGameOverScreen);
		int score = pm.currentTotalScore;
		Assert.True(gw.gameOverGuiSinglePlayer[0].active && !gw.inGameGui[0].active);
		Assert.Equal(score.ToString(), gw.totalCoinsThisPlaySPText.text);
		Assert.Equal(score.ToString(), gw.distanceSPText.text);
		Assert.Equal(score.ToString(), gw.highScoreText.text);
		// Coins earned, distance and high score all equal the run's score, and the saved total
		// grows by it: 1000 + score.
		Assert.Equal(1000 + score, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(Printed("Loading global rank for score: " + score));
		Assert.True(Printed("Nothing cached for ChartBoost"));
		Assert.Equal(0, PlayerPrefs.GetInt("_HasDallenexPing"));

		// Nothing was cached at the first game over, so an interstitial is delivered here for the
		// next one.
		Chartboost.CBBinding.DeliverInterstitial("default");
		Tap(gw.playAgainSinglePlayerButton);
		EngineHost.Step(3);
		GameWindow again = RunScene.Started();
		// The old window was destroyed, so Unity-style equality makes it compare equal to null.
		Assert.True(gw == null);
		Assert.Equal(new[] { "GameWindowNew", "GameLoadingWindowFromMainMenu", "GameWindowNew" }, EngineHost.levels);
		RunTests.Jumping(again.playerMovement, 15);
		Until(() => again.showingGameOverScreen);
		Assert.True(again.playerMovement.currentTotalScore > 200);
		Assert.True(Printed("Tapjoy: ActionComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("_HasDallenexPing"));
		Assert.True(Printed("Chartboost: showInterstitial default"));
		// Showing the interstitial leaves the impression count at 0.
		Assert.Equal(0, GameWindow.impressionCount);

		Tap(again.characterSelectBtn);
		Seconds(0.2f);
		// The first tap is expected to leave the same window in place. After Escape, handled by
		// ChartboostHandleBackBtn, a second tap is expected to load a new window on its start
		// screen.
		Assert.True(RunScene.window == again);
		Make<ChartboostHandleBackBtn>();
		EngineHost.KeyUp(KeyCode.Escape);
		EngineHost.Step(1);
		Tap(again.characterSelectBtn);
		Seconds(0.2f);
		Assert.True(RunScene.window != again && RunScene.window.showingStartScreen);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void ResurrectionCarriesTheScoreAndUpgrades()
	{
		PlayerPrefs.SetInt("instructions", 0);
		PlayerPrefs.SetInt("totalCoins", 5000);
		// Upgrades marked as used last game are expected to be active in the next run.
		PlayerPrefs.SetInt("birdUpgradeUsedLastGame", 1);
		PlayerPrefs.SetInt("pigUpgradeUsedLastGame", 1);
		GameWindow gw = RunScene.Play();
		Until(() => gw.showingGameOverScreen);
		Tap(gw.playAgainSinglePlayerButton);
		// Casting to object compares references, without Unity's overloaded equality on destroyed
		// objects.
		Until(() => (object)RunScene.window != gw);
		// No shop item sells resurrection, so it is set as the shop would, before the run starts.
		RunScene.window.playerMovement.boughtResurrectionUpgrade = true;
		PlayerMovement pm = RunScene.Started().playerMovement;
		Assert.True(pm.resurrectionUpgrade && pm.birdUpgrade && pm.pigUpgrade);
		RunTests.Jumping(pm, 3);
		int levels = EngineHost.levels.Count, score = 0;
		// The score is read before each step, so it holds the last value before the run ends.
		for (int f = 0; f < 600 && !pm.runGameOverFunction; f++) {
			score = pm.currentTotalScore;
			EngineHost.Step(1);
		}
		Until(() => (object)RunScene.window.playerMovement != pm);
		Assert.False(pm.gameWindow.showingGameOverScreen);
		// Resurrection loads the loading level and a new game window instead of showing game over.
		Assert.Equal(new[] { "GameLoadingWindowFromMainMenu", "GameWindowNew" }, EngineHost.levels.GetRange(levels, 2));

		GameWindow again = RunScene.window;
		Until(() => again.playerMovement.hasSetupCharacter);
		Seconds(0.5f);
		PlayerMovement res = again.playerMovement;
		Assert.True(score > 50 && !res.died);
		// The resurrected run starts from the old score with one extra life. It keeps the bird and
		// pig upgrades but loses resurrection.
		Assert.Equal(score, res.coinsBeforeRes);
		Assert.True(res.currentTotalScore > score);
		Assert.Equal(1, res.extraLives);
		Assert.True(res.birdUpgrade && res.pigUpgrade && !res.resurrectionUpgrade);
		Assert.False(again.showingSingleUpgradesScreen || again.singleUpgradesScreen[0].active);

		Until(() => again.showingGameOverScreen);
		// The second game over loads no further levels.
		Assert.Equal(levels + 2, EngineHost.levels.Count);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void MultiplayerFromGameOverIsLockedUntilOver1000Coins()
	{
		PlayerPrefs.SetInt("instructions", 0);
		GameWindow gw = RunScene.Play();
		Until(() => gw.showingGameOverScreen);
		Tap(gw.multiplayerGameOverButton);
		Assert.True(gw.showingMultiplayerCoinRequirementWindow);
		Tap(gw.okMultiplayerRequirementBtn);

		PlayerPrefs.SetInt("totalCoins", 1001);
		int levels = EngineHost.levels.Count;
		Tap(gw.multiplayerGameOverButton);
		Seconds(0.2f);
		Assert.False(gw.showingMultiplayerCoinRequirementWindow);
		// Above 1000 coins, the loading level is the next one loaded.
		Assert.Equal("GameLoadingWindowFromMainMenu", EngineHost.levels[levels]);
	}
}
