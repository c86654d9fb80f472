// Stand-in for the Tapjoy offer wall plugin's calls (no offer network): prints each call.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void ShowOffers()
	{
		EngineHost.Print("Tapjoy: ShowOffers");
	}

	public static void ActionComplete(string actionId)
	{
		EngineHost.Print("Tapjoy: ActionComplete " + actionId);
	}
}
