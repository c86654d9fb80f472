/*
 * Each test drives the small standalone buttons through the engine host. It builds components with
 * Make, injects frames, taps, keys and pointer events through EngineHost, then checks component
 * state and the lines gathered in EngineHost.output. SmallButtons takes one of each button through
 * its normal action. ButtonsIgnoreOtherGestures checks presses that must raise nothing, and the
 * last test checks when the press-scaling button refuses to scale.
 */
using UnityEngine;
using Xunit;

public class SmallButtonsTests : HostTest
{
	[Fact]
	public void SmallButtons()
	{
		// A best score of 1500 makes the rate prompt show after the first frame, while the second
		// test's 999 keeps it hidden.
		PlayerPrefs.SetFloat("bestScore", 1500f);
		RateUsButton rate = Make<RateUsButton>();
		QuitButton quit = Make<QuitButton>();
		ChartboostHandleBackBtn back = Make<ChartboostHandleBackBtn>();
		JumpButton jump = Make<JumpButton>();
		// The game-over button reads its press from an InputElement on its own object, so one is
		// added in setup; the tap below goes through it.
		MyGameOverButton gameOver = Make<MyGameOverButton>(b => b.gameObject.AddComponent<InputElement>());
		Make<WindowManager>();
		ScaleBtnWhenActive scale = Make<ScaleBtnWhenActive>(b => b.gameObject.AddComponent<InputElement>());
		OpenDallenexOverlayBtn overlay = Make<OpenDallenexOverlayBtn>();
		int jumps = 0, gameOvers = 0;
		jump.ScreenTouchedEvent += () => jumps++;
		gameOver.GameOverButtonPressedEvent += () => gameOvers++;
		EngineHost.Step(1);
		Assert.True(rate.target.active);

		Tap(rate.input);
		EngineHost.Step(1);
		Assert.Single(EngineHost.output.FindAll(l => l == "OpenURL: market://details?id=com.renrorel.voodoorun"));
		Assert.False(rate.target.active);
		Tap(quit.button);
		Assert.Single(EngineHost.output.FindAll(l => l == "Quit"));

		Chartboost.CBBinding.DeliverInterstitial("default");
		// While the interstitial is up, the first Escape goes to the ad SDK, which logs its pause
		// and back press, and the game's own back response must not run yet. The second Escape
		// reaches the game's response.
		Chartboost.CBBinding.showInterstitial("default");
		EngineHost.KeyUp(KeyCode.Escape);
		EngineHost.SetPaused(true);
		EngineHost.Step(1);
		Assert.True(Printed("Chartboost: pause True"));
		Assert.True(Printed("Chartboost: onBackPressed"));
		Assert.False(Printed("put any response in here to the back button"));
		EngineHost.KeyUp(KeyCode.Escape);
		EngineHost.Step(1);
		Assert.True(Printed("put any response in here to the back button"));

		EngineHost.PointerDown(new Vector3(300, 200, 0));
		EngineHost.Step(1);
		Assert.Equal(1, jumps);
		Tap(gameOver.GetComponent<InputElement>());
		Assert.Equal(1, gameOvers);

		// Press down shrinks the child to 0.9 of its scale, and release restores it.
		scale.button.Touch(InputElement.InputAction.DOWN, Vector3.zero);
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), scale.childToScale.localScale);
		scale.button.Touch(InputElement.InputAction.UP, Vector3.zero);
		Assert.Equal(new Vector3(1, 1, 1), scale.childToScale.localScale);

		Tap(overlay.btn);
		Assert.Single(EngineHost.output.FindAll(l => l == "DallenexOverlay: Open"));
		// Disabling the back handler is what tears down the ad SDK and logs its destroy.
		back.enabled = false;
		Assert.True(Printed("Chartboost: destroy"));
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void ButtonsIgnoreOtherGestures()
	{
		PlayerPrefs.SetFloat("bestScore", 999f);
		RateUsButton rate = Make<RateUsButton>();
		JumpButton jump = Make<JumpButton>();
		MyGameOverButton gameOver = Make<MyGameOverButton>(b => b.gameObject.AddComponent<InputElement>());
		EngineHost.Step(1);
		Assert.False(rate.target.active);

		EngineHost.PointerDown(new Vector3(300, 200, 0));
		EngineHost.Step(1);
		// With no subscriber, the jump button logs that its event is null instead of raising it.
		Assert.True(Printed("ButtonPressedEvent is null"));
		int jumps = 0;
		jump.ScreenTouchedEvent += () => jumps++;
		// Neither the release nor a press after the button is disabled counts as a jump.
		EngineHost.PointerUp();
		EngineHost.Step(1);
		jump.enabled = false;
		EngineHost.PointerDown(new Vector3(300, 200, 0));
		EngineHost.Step(1);
		Assert.Equal(0, jumps);

		Tap(gameOver.GetComponent<InputElement>());
		Assert.Single(EngineHost.output.FindAll(l => l.Contains("GameOverButtonPressedEvent is null")));
	}

	[Fact]
	public void ScaleBtnWhenActiveIgnoresPressesUnderOverlayOrScreens()
	{
		MainMenuWindowNew menu = Make<MainMenuWindowNew>();
		ScaleBtnWhenActive play = Make<ScaleBtnWhenActive>(b => b.gameObject.AddComponent<InputElement>());
		ScaleBtnWhenActive shop = Make<ScaleBtnWhenActive>(b => {
			b.gameObject.AddComponent<InputElement>();
			// The shop button starts at scale 2, so its pressed scale is 2 × 0.9 = 1.8, and
			// leaving the button restores 2, not 1.
			b.shopButton = true;
			b.childToScale.localScale = new Vector3(2, 2, 2);
		});
		EngineHost.Step(1);

		DallenexOverlay.Open();
		play.button.Touch(InputElement.InputAction.DOWN, Vector3.zero);
		Assert.Equal(new Vector3(1, 1, 1), play.childToScale.localScale);
		DallenexOverlay.Close();

		// While the options screen shows, only the shop button still reacts to presses.
		menu.showingOptionsScreen = true;
		play.button.Touch(InputElement.InputAction.DOWN, Vector3.zero);
		shop.button.Touch(InputElement.InputAction.DOWN, Vector3.zero);
		Assert.Equal(new Vector3(1, 1, 1), play.childToScale.localScale);
		Assert.Equal(new Vector3(1.8f, 1.8f, 1.8f), shop.childToScale.localScale);
		shop.button.Touch(InputElement.InputAction.OUT, Vector3.zero);
		Assert.Equal(new Vector3(2, 2, 2), shop.childToScale.localScale);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}
}
