using System;
using UnityEngine;

/// <summary>
/// clientId is kept in PlayerPrefs across runs; a new sessionId starts with each run and each
/// return from a pause.
/// </summary>
public static class SessionHandler
{
	public delegate void SessionDelegate();
	public static event SessionDelegate onNewSession;

	public static string sessionId;
	public static string clientId;

	private const string clientIdKey = "SessionHandler_clientId";
	private static SessionPauseListener listener;

	public static void Init()
	{
		if (listener == null)
		{
			listener = new GameObject("SessionHandler").AddComponent<SessionPauseListener>();
		}

		if (sessionId != null)
		{
			return;
		}

		if (!PlayerPrefs.HasKey(clientIdKey))
		{
			PlayerPrefs.SetString(clientIdKey, NewId());
		}
		clientId = PlayerPrefs.GetString(clientIdKey);
		sessionId = NewId();
	}

	public static void StartNewSession()
	{
		sessionId = NewId();
		Debug.Log("New session " + sessionId);

		if (onNewSession != null)
		{
			onNewSession();
		}
	}

	static string NewId()
	{
		return Guid.NewGuid().ToString("N");
	}
}
