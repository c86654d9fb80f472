/*
 * Checks the tracking hits sent as HTTP GETs. The constructor starts a local HttpListener and
 * points GAME_SERVER at it, and a background task records the raw URL of each tracking request.
 * Sent parses those URLs into key/value maps, which the tests index by hit order. The tests check
 * each hit's codes and parameters, which inputs send nothing, and how resuming starts a new
 * session.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class TrackingTests : HostTest
{
	HttpListener server = new HttpListener();
	List<string> received = new List<string>();

	public TrackingTests()
	{
		// Binding port 0 lets the OS choose a free port, and the probe is stopped at once so the
		// HttpListener can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Prefixes.Add(address + "/");
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", address);
		Task.Run(() => {
			while (server.IsListening) {
				try {
					// GetContext blocks until a request arrives. Once Dispose closes the listener,
					// the call throws, the catch ends that pass, and IsListening is false, so the
					// loop stops.
					HttpListenerContext context = server.GetContext();
					lock (received) {
						if (context.Request.Url.AbsolutePath == "/raw/plot.txt") {
							received.Add(context.Request.RawUrl);
						}
					}
					context.Response.Close();
				} catch (Exception) {
				}
			}
		});
	}

	public override void Dispose()
	{
		// The listener is closed first so the background loop ends, and GameSettings is rebuilt
		// because tests change its definition.
		server.Close();
		GameSettings.instance = null;
		GameSettings.Init();
		base.Dispose();
	}

	// The query of each tracking GET received, undecoded.
	List<Dictionary<string, string>> Sent()
	{
		List<Dictionary<string, string>> all = new List<Dictionary<string, string>>();
		lock (received) {
			foreach (string url in received) {
				Dictionary<string, string> query = new Dictionary<string, string>();
				foreach (string pair in url.Substring(url.IndexOf('?') + 1).Split('&')) {
					// The key is the text before the first '=' and the value is the text after it.
					// A pair with no '=' gets the whole pair as its value, and a repeated key
					// keeps its last value. For example, "ca=1&px1=a%20b" gives ca → 1 and px1 →
					// a%20b.
					query[pair.Split('=')[0]] = pair.Substring(pair.IndexOf('=') + 1);
				}
				all.Add(query);
			}
		}
		return all;
	}

	static IxveroItem Item(int campaign, int interaction)
	{
		return new IxveroItem { campaignID = campaign, interactionID = interaction };
	}

	[Fact]
	public void Tracking()
	{
		PlayerPrefs.SetInt("totalCoins", 1234);
		typeof(Startup).GetField("hasStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		new GameObject("Startup").AddComponent<Startup>();
		Assert.Single(Sent());
		// Startup sends one session-start hit, with in 1 and px10 0; px10 then rises by one with
		// each hit of the session.
		Assert.Equal("1", Sent()[0]["in"]);
		Assert.Equal("0", Sent()[0]["px10"]);

		global::Tracking.TrackThisWithTwoStrings("CharChosen", "Jungle Joe", "[coins] coins");
		global::Tracking.TrackThisWithInt("TotalCoins", 77);
		Dictionary<string, string> chosen = Sent()[1];
		// The [coins] placeholder in the second string is replaced by totalCoins, 1234, before
		// sending.
		Assert.Equal(new[] { "1", "22", SessionHandler.clientId, SessionHandler.sessionId, "Jungle%20Joe", "1234%20coins", "1" },
			new[] { chosen["ca"], chosen["in"], chosen["us"], chosen["se"], chosen["px1"], chosen["px2"], chosen["px10"] });
		Assert.Equal(new[] { "43", "77", "2" }, new[] { Sent()[2]["in"], Sent()[2]["px6"], Sent()[2]["px10"] });

		IxveroButton button = Make<IxveroButton>(b => b.definition = Item(5, 50));
		Seconds(0.1f);
		// The button sends nothing until tapped, and of the two taps only one sends a hit.
		Assert.Equal(3, Sent().Count);
		Tap(button.GetComponent<InputElement>());
		Seconds(0.1f);
		Tap(button.GetComponent<InputElement>());
		Make<IxveroImpression>(i => i.definition = Item(5, 51));
		Seconds(0.1f);
		Assert.Equal(new[] { "50", "51" }, new[] { Sent()[3]["in"], Sent()[4]["in"] });
		global::Tracking.TrackThis("CharChosen");
		Assert.Equal(6, Sent().Count);
		// Without strings, the hit carries an empty px1 and px6 of 0.
		Assert.Equal(new[] { "4", "", "0" }, new[] { Sent()[4]["px10"], Sent()[5]["px1"], Sent()[5]["px6"] });
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void NothingSentForUnknownInvalidDisabledSwitchedOffOrOffline()
	{
		Ixvero.Init();
		global::Tracking.TrackThis("NoSuchName");
		Ixvero.Track(Item(-1, 3));
		Ixvero.Track(Item(3, -1));
		Ixvero.Track(new IxveroItem { campaignID = 3, interactionID = 3, enabled = false });
		// An impression with an invalid campaign waits; once campaignID becomes 6, it sends its
		// hit, in 60.
		IxveroImpression waiting = Make<IxveroImpression>(i => i.definition = Item(-1, 60));
		Seconds(0.1f);

		EngineHost.reachability = NetworkReachability.NotReachable;
		global::Tracking.TrackThis("GameOver");
		EngineHost.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		string shipped = (Resources.Load("GameSettings") as TextAsset).text;
		GameSettings.instance.definition.PopulateFromJSON(new JSONWrapper(shipped.Replace("\"ixveroEnabled\": true", "\"ixveroEnabled\": false")));
		global::Tracking.TrackThis("GameOver");
		// Only Ixvero.Init's own hit got through; the GameOver hits sent while offline and while
		// ixveroEnabled was false did not.
		Assert.Single(Sent());

		GameSettings.instance.definition.PopulateFromJSON(new JSONWrapper(shipped));
		global::Tracking.TrackThis("GameOver");
		waiting.definition.campaignID = 6;
		Seconds(0.1f);
		Assert.Equal(new[] { "33", "60" }, new[] { Sent()[1]["in"], Sent()[2]["in"] });
		Assert.Equal(new[] { "1", "2" }, new[] { Sent()[1]["px10"], Sent()[2]["px10"] });
		Assert.Equal(3, Sent().Count);
	}

	[Fact]
	public void ResumeStartsANewSessionForTheSameUser()
	{
		SessionHandler.sessionId = null;
		Ixvero.Init();
		string user = SessionHandler.clientId;
		string session = SessionHandler.sessionId;
		SessionHandler.Init();
		Assert.Equal(session, SessionHandler.sessionId);

		EngineHost.SetPaused(true);
		Assert.Single(Sent());
		// Pausing sends nothing, and resuming sends a session-start hit with the same user id and
		// a new session id, which becomes the current one.
		EngineHost.SetPaused(false);
		Assert.Equal(2, Sent().Count);
		Assert.Equal(new[] { "1", user }, new[] { Sent()[1]["in"], Sent()[1]["us"] });
		Assert.NotEqual(session, Sent()[1]["se"]);
		Assert.Equal(SessionHandler.sessionId, Sent()[1]["se"]);

		SessionHandler.sessionId = null;
		SessionHandler.Init();
		// Clearing the session id and calling Init again keeps the same client id.
		Assert.Equal(user, SessionHandler.clientId);
	}
}
