/*
 * Tests of the global rank request against a local HTTP server that GAME_SERVER points at, so WWW
 * sends to it. The constructor finds a free port, starts the listener and answers each request in
 * a background loop, keeping the form of each request to a path ending in "/global/". Tests send
 * the rank through the menu or UpdateGlobalRank and check the posted fields, the saved globalRank
 * and the label.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using Xunit;

public class GlobalRankTests : HostTest
{
	private HttpListener server = new HttpListener();
	private List<NameValueCollection> posted = new List<NameValueCollection>();
	private string reply = "{\"output\": 42}";

	// The rank server on this machine: each rank request's form is kept; a null reply answers 500.
	public GlobalRankTests()
	{
		GameSettings.instance = null;
		GameSettings.Init();
		// Port 0 lets the system pick a free port, which is released for the listener to take.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		server.Prefixes.Add(url);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", url);
		Task.Run(() => {
			while (server.IsListening) {
				HttpListenerContext context;
				try {
					context = server.GetContext();
				} catch (Exception) {
					return;
				}
				using (StreamReader body = new StreamReader(context.Request.InputStream)) {
					if (context.Request.Url.AbsolutePath.EndsWith("/global/")) {
						posted.Add(HttpUtility.ParseQueryString(body.ReadToEnd()));
					}
				}
				// A null reply answers 500 with an empty body.
				context.Response.StatusCode = reply == null ? 500 : 200;
				using (StreamWriter w = new StreamWriter(context.Response.OutputStream)) {
					w.Write(reply ?? "");
				}
			}
		});
	}

	public override void Dispose()
	{
		// Closing the listener makes GetContext throw, which ends the loop.
		server.Close();
		base.Dispose();
		GameSettings.instance = null;
	}

	// The in-game rank label that PlayerMovement finds when it starts, before a run.
	private static tk2dTextMesh RankLabel()
	{
		tk2dTextMesh label = new GameObject("GlobalRankTextOutput").AddComponent<tk2dTextMesh>();
		GameObject window = new GameObject("GameWindow");
		// The window stays inactive, so GameWindow is never woken.
		window.SetActive(false);
		GameWindow game = window.AddComponent<GameWindow>();
		game.showingStartScreen = true;
		Make<PlayerMovement>(p => p.gameWindow = game);
		// 0.05 s is 3 frames.
		Seconds(0.05f);
		return label;
	}

	private static MainMenuWindowNew Menu()
	{
		MainMenuWindowNew menu = Make<MainMenuWindowNew>();
		Seconds(0.05f);
		return menu;
	}

	[Fact]
	public void GlobalRank()
	{
		PlayerPrefs.SetFloat("bestScore", 1234.9f);
		tk2dTextMesh label = RankLabel();
		Menu();

		NameValueCollection form = Assert.Single(posted);
		// The best score 1234.9 is sent as "1234".
		Assert.Equal("1234", form["bestscore"]);
		Assert.Equal(SessionHandler.clientId, form["clientId"]);
		Assert.Equal(SessionHandler.sessionId, form["sessionId"]);
		// auth is expected to be 64 lowercase hex digits.
		Assert.Matches("^[0-9a-f]{64}$", form["auth"]);
		// The reply's output value, 42, is saved and shown on the label.
		Assert.Equal(42, PlayerPrefs.GetInt("globalRank"));
		Assert.Equal("42", label.text);
		Assert.True(label.gameObject.active);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void FailedRankReplyKeepsTheSavedRankAfterARestart()
	{
		PlayerPrefs.SetInt("globalRank", 3766);
		MainMenuWindowNew.globalRank = 0;
		tk2dTextMesh label = RankLabel();
		// An empty reply body must not overwrite the saved rank of 3766.
		reply = "";
		MainMenuWindowNew.UpdateGlobalRank(600);
		Seconds(0.05f);
		Assert.Equal(3766, PlayerPrefs.GetInt("globalRank"));
		Assert.Equal("3766", label.text);
		Assert.True(label.gameObject.active);
		// With the server stopped the second request fails; only the first one was received.
		server.Stop();
		MainMenuWindowNew.UpdateGlobalRank(700);
		Seconds(0.05f);
		Assert.Equal(3766, PlayerPrefs.GetInt("globalRank"));
		Assert.Single(posted);
	}

	[Fact]
	public void GlobalRankDisabledSendsNothing()
	{
		// With GlobalRankEnabled false, the menu sends nothing and the label and saved rank stay
		// at 9.
		GameSettings.instance.definition.data = new JSONWrapper("{\"GlobalRankEnabled\": false}");
		PlayerPrefs.SetInt("globalRank", 9);
		tk2dTextMesh label = RankLabel();
		label.text = "9";
		Menu();
		Assert.Empty(posted);
		Assert.Equal("9", label.text);
		Assert.Equal(9, PlayerPrefs.GetInt("globalRank"));
	}
}
