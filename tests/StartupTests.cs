/*
 * Runs the startup objects together and checks that plugins, login, overlay buttons and session
 * are set up before the start scene loads, and that a second Startup object is removed.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartupTests : HostTest
{
	[Fact]
	public void StartUp()
	{
		// hasStarted is static and keeps its value across tests, so it is cleared by reflection to
		// let this Startup run.
		typeof(Startup).GetField("hasStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		new GameObject("Startup").AddComponent<Startup>();
		new GameObject("AwakeDallenex").AddComponent<AwakeDallenex>();
		new GameObject("LoadStartScene").AddComponent<LoadStartScene>();
		GameObject second = new GameObject("Startup");
		second.AddComponent<Startup>();

		Seconds(1.9f);
		Assert.Empty(EngineHost.levels);
		Assert.True(second == null);
		Assert.Single(EngineHost.output.FindAll(line => line.Contains("Tapjoy: Init")));
		Assert.True(Printed("Chartboost: init"));
		Assert.True(Printed("Store: Init " + string.Join(", ", IAPManager.GetIAPList())));
		Assert.True(DallenexAPI.DallenexClientAPI.instance.isLoggedIn);
		Assert.Equal(6, DallenexOverlay.instance.buttons.Count);
		Assert.NotEmpty(SessionHandler.sessionId);
		Assert.Equal(PlayerPrefs.GetInt("totalCoins", 0).ToString(), ReflectiveStrings.GetValue("[coins]"));

		Seconds(0.2f);
		// The start scene loads between 1.9 and 2.1 seconds, and only once.
		Assert.Equal(new[] { "StartSceneNew" }, EngineHost.levels);
		Assert.NotNull(UnityEngine.Object.FindObjectsOfType(typeof(TapjoyCoinsManager))[0]);
	}
}
