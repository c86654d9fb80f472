/*
 * Exercises the older main menu, whose rows of upgrade buttons are tinted red or blue, and the
 * older game-over and loading windows. OldMenu builds the menu with placeholder renderers and
 * input elements for every row, and Blue reads a row's selected button from its colour. The tests
 * check the stored choices and highlights, that only a press and release close together counts as
 * a click, and that the game-over window waits for a menu before going.
 */
using System;
using UnityEngine;
using Xunit;

public class OldMenuTests : HostTest
{
	static Renderer[] Row(int n)
	{
		// new int[n] only supplies n slots; each one becomes a new object's renderer.
		return Array.ConvertAll(new int[n], i => new GameObject("row").renderer);
	}

	static InputElement[] Buttons(int n)
	{
		return Array.ConvertAll(new int[n], i => new GameObject("button").AddComponent<InputElement>());
	}

	static MainMenuWindow OldMenu()
	{
		return Make<MainMenuWindow>(m => {
			m.birdButtonsR = Row(4); m.heartButtonsR = Row(4); m.voodooButtonsR = Row(4); m.pigButtonsR = Row(4);
			m.spearsButtonsR = Row(3); m.livesButtonsR = Row(2);
			m.birdButtons = Buttons(4); m.heartButtons = Buttons(4); m.voodooButtons = Buttons(4); m.pigButtons = Buttons(4);
			m.spearsButtons = Buttons(3); m.livesButtons = Buttons(2);
		});
	}

	// The one blue button of a row; every other one is red.
	static int Blue(Renderer[] row)
	{
		// Asserts that the rest are pure red, then returns the index of the pure blue one, or -1
		// if there is none.
		Assert.Equal(row.Length - 1, Array.FindAll(row, r => r.material.color.r == 1f && r.material.color.b == 0f).Length);
		return Array.FindIndex(row, r => r.material.color.b == 1f && r.material.color.r == 0f);
	}

	static GameOverWindow GameOver()
	{
		// The button needs an InputElement on its own object so Tap can press it.
		return Make<GameOverWindow>(g => g.myGameOverButton = Make<MyGameOverButton>(b => b.gameObject.AddComponent<InputElement>()));
	}

	[Fact]
	public void OldMenuAndOldGameOver()
	{
		MainMenuWindow menu = OldMenu();
		GameWindow game = null;
		EngineHost.scenes["GameWindowNew"] = () => game = Make<GameWindow>();
		EngineHost.Step(1);
		// With nothing stored, the four balloon rows start at index 1 and the spears and lives
		// rows at 0.
		Assert.Equal(new[] { 1, 1, 1, 1, 0, 0 }, new[] { Blue(menu.birdButtonsR), Blue(menu.heartButtonsR), Blue(menu.voodooButtonsR), Blue(menu.pigButtonsR), Blue(menu.spearsButtonsR), Blue(menu.livesButtonsR) });

		// A tap stores the button's index under the row's key and moves the blue highlight to it.
		Tap(menu.pigButtons[3]);
		Tap(menu.spearsButtons[2]);
		Assert.Equal(3, PlayerPrefs.GetInt("pigChance"));
		Assert.Equal(2, PlayerPrefs.GetInt("spears"));
		Assert.Equal(3, Blue(menu.pigButtonsR));
		Assert.Equal(2, Blue(menu.spearsButtonsR));

		Tap(menu.playButton);
		Seconds(0.5f);
		Assert.True(menu == null);
		Assert.Equal(new Window[] { game }, WindowManager.defaultManager.windows);

		GameOverWindow over = GameOver();
		MainMenuWindow back = null;
		// Going back loads StartScene, and its new menu must show the stored pig choice of 3.
		EngineHost.scenes["StartScene"] = () => back = OldMenu();
		Tap(over.myGameOverButton.GetComponent<InputElement>());
		Seconds(0.5f);
		Assert.Equal(new[] { "GameWindowNew", "StartScene" }, EngineHost.levels);
		Assert.True(over == null);
		Assert.Equal(3, Blue(back.pigButtonsR));
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void OnlyAClickChooses()
	{
		PlayerPrefs.SetInt("pigChance", 2);
		MainMenuWindow menu = OldMenu();
		EngineHost.Step(1);
		Assert.Equal(2, Blue(menu.pigButtonsR));

		// None of these counts: a release 100 units away, a press that leaves, a release with no
		// press, and play released 50 units away. A release 10 units off on both axes does count.
		menu.pigButtons[0].Touch(InputElement.InputAction.DOWN, Vector3.zero);
		menu.pigButtons[0].Touch(InputElement.InputAction.UP, new Vector3(100, 0, 0));
		menu.pigButtons[1].Touch(InputElement.InputAction.DOWN, Vector3.zero);
		menu.pigButtons[1].Touch(InputElement.InputAction.OUT, Vector3.zero);
		menu.pigButtons[3].Touch(InputElement.InputAction.UP, Vector3.zero);
		menu.playButton.Touch(InputElement.InputAction.DOWN, Vector3.zero);
		menu.playButton.Touch(InputElement.InputAction.UP, new Vector3(0, 50, 0));
		Seconds(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("pigChance"));
		Assert.Equal(2, Blue(menu.pigButtonsR));
		Assert.Empty(EngineHost.levels);

		menu.pigButtons[1].Touch(InputElement.InputAction.DOWN, Vector3.zero);
		menu.pigButtons[1].Touch(InputElement.InputAction.UP, new Vector3(10, 10, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("pigChance"));
		Assert.Equal(1, Blue(menu.pigButtonsR));
	}

	[Fact]
	public void GameOverWaitsForTheMenuThenLetsGo()
	{
		GlobalCameraInputHandler camera = Make<GlobalCameraInputHandler>();
		GameOverWindow over = GameOver();
		InputElement button = over.myGameOverButton.GetComponent<InputElement>();
		EngineHost.Step(1);
		// The window must stay, with camera input off, until a menu window exists. It is then
		// destroyed and input returns.
		Tap(button);
		Seconds(1f);
		Assert.False(over == null);
		Assert.False(camera.enabled);

		MainMenuWindow menu = OldMenu();
		Seconds(0.1f);
		Assert.True(over == null);
		Assert.True(camera.enabled);
		Assert.Equal(new Window[] { menu }, WindowManager.defaultManager.windows);

		// StartScene is still loaded from a later tap, and the button prints that its event is
		// null.
		Tap(button);
		Seconds(0.5f);
		Assert.Equal(new[] { "StartScene" }, EngineHost.levels);
		Assert.True(Printed("GameOverButtonPressedEvent is null"));
	}

	[Fact]
	public void OldLoadingWindowGoesBackToTheNewMenu()
	{
		GlobalCameraInputHandler camera = Make<GlobalCameraInputHandler>();
		GameLoadingWindow loading = Make<GameLoadingWindow>();
		MainMenuWindowNew menu = null;
		EngineHost.scenes["StartSceneNew"] = () => menu = Make<MainMenuWindowNew>();
		EngineHost.Step(1);
		// The old loader leads to the new menu scene, StartSceneNew.
		loading.LoadMainMenu();
		Assert.False(camera.enabled);
		Seconds(0.5f);
		Assert.True(loading == null);
		Assert.True(camera.enabled);
		Assert.Equal(new Window[] { menu }, WindowManager.defaultManager.windows);
	}
}
