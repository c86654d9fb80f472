/*
 * Makes each debug tool once, steps one frame and checks them. It checks that the overlay
 * registers with WindowManager, that PrintOnDisable reports enabling and disabling, and that the
 * texture profiler lists the named texture and reports again after five seconds. It also checks
 * that a GUI click loads StartSceneNew and leaves a single LogMemoryUse.
 */
using UnityEngine;
using Xunit;

public class DebugToolsTests : HostTest
{
	[Fact]
	public void DebugTools()
	{
		// The texture named here is the one the profiler lists.
		new Texture { name = "atlas" };
		DallenexOverlayTest window = Make<DallenexOverlayTest>();
		Make<LogMemoryUse>();
		new Material();
		Make<TestButton>();
		Make<TestClassCreator>();
		PrintOnDisable traced = Make<PrintOnDisable>();
		TapjoyCheckTapPoints tapPoints = Make<TapjoyCheckTapPoints>();
		EngineHost.Step(1);
		Assert.Same(window, WindowManager.defaultManager.getWindowOfType<DallenexOverlayTest>());
		Assert.True(Printed("PrintOnDisable @@@@@@@ Enabled"));
		Assert.Contains("1.2", EngineHost.output);

		Tap(window.dallenexBtn);
		Assert.Single(EngineHost.output.FindAll(l => l == "DallenexOverlay: Open"));
		Tap(window.textureProfilerBtn);
		Assert.Single(EngineHost.output.FindAll(l => l == "TextureProfiler: 1 textures loaded"));
		Assert.Contains("TextureProfiler: atlas", EngineHost.output);
		// 5.1 s is 306 frames at 60 per second, long enough for a second profiler report.
		Seconds(5.1f);
		Assert.Equal(2, EngineHost.output.FindAll(l => l == "TextureProfiler: 1 textures loaded").Count);

		tapPoints.TapPointsCheckToggle(true);
		traced.gameObject.SetActive(false);
		Assert.True(Printed("PrintOnDisable @@@@@@@ Disabled"));

		// A click at this screen point is expected to load StartSceneNew on the next frame.
		EngineHost.ClickGUI(new Vector2(229, 159));
		EngineHost.Step(1);
		Assert.Equal(new[] { "StartSceneNew" }, EngineHost.levels);
		Assert.Single(Object.FindObjectsOfType(typeof(LogMemoryUse)));
		EngineHost.Step(2);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}
}
