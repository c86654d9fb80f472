/*
 * Routes remote actions by their type string to multicast handlers kept per type in a static
 * dictionary; one type is answered by a built-in interstitial call instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "chartboostinter" asks Chartboost for the default interstitial; other types go to the handlers
/// registered for them.
/// </summary>
public static class RemoteActionManager
{
	public delegate void RemoteActionHandler(RemoteAction action);

	private static Dictionary<string, RemoteActionHandler> handlers = new Dictionary<string, RemoteActionHandler>();

	public static void RegisterHandler(string type, RemoteActionHandler handler)
	{
		RemoteActionHandler existing;
		handlers.TryGetValue(type, out existing);
		// Delegate addition combines the handlers, so all handlers for a type run; for a new type
		// existing is null, and null plus handler is just handler.
		handlers[type] = existing + handler;
	}

	public static void UnregisterHandler(string type, RemoteActionHandler handler)
	{
		RemoteActionHandler existing;
		if (handlers.TryGetValue(type, out existing))
		{
			// Removing the last handler leaves null under the type, which HandleRemoteAction then
			// treats as having no handler.
			handlers[type] = existing - handler;
		}
	}

	public static void HandleRemoteAction(RemoteAction action)
	{
		if (action.type == "chartboostinter")
		{
			Chartboost.CBBinding.showInterstitial("default");
			return;
		}

		RemoteActionHandler handler;
		if (handlers.TryGetValue(action.type, out handler) && handler != null)
		{
			handler(action);
		}
		else
		{
			Debug.LogWarning("No handler for remote action " + action.type);
		}
	}
}
