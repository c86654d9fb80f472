// Stand-in for the Chartboost ad network plugin's calls (no ad network): prints each call; an interstitial is cached only when the host delivers one, and a shown one stays open until the back key closes it.
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		private static List<string> cachedInterstitials = new List<string>();
		private static bool impressionOpen;

		public static void init(string appId, string appSignature)
		{
			EngineHost.Print("Chartboost: init " + appId);
		}

		public static void pause(bool paused)
		{
			EngineHost.Print("Chartboost: pause " + paused);
		}

		public static void destroy()
		{
			EngineHost.Print("Chartboost: destroy");
		}

		public static bool onBackPressed()
		{
			EngineHost.Print("Chartboost: onBackPressed");
			bool closed = impressionOpen;
			impressionOpen = false;
			return closed;
		}

		// Only asks; the ad arrives when the host calls DeliverInterstitial.
		public static void cacheInterstitial(string location)
		{
			EngineHost.Print("Chartboost: cacheInterstitial " + location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			bool cached = cachedInterstitials.Contains(location);
			EngineHost.Print("Chartboost: hasCachedInterstitial " + location + " " + cached);
			return cached;
		}

		public static void showInterstitial(string location)
		{
			if (cachedInterstitials.Remove(location))
			{
				impressionOpen = true;
				EngineHost.Print("Chartboost: showInterstitial " + location);
			}
			else
			{
				EngineHost.Print("Chartboost: showInterstitial " + location + " (none cached)");
			}
		}

		public static void cacheMoreApps()
		{
			EngineHost.Print("Chartboost: cacheMoreApps");
		}

		public static void showMoreApps()
		{
			EngineHost.Print("Chartboost: showMoreApps");
		}

		public static bool isImpressionVisible()
		{
			EngineHost.Print("Chartboost: isImpressionVisible " + impressionOpen);
			return impressionOpen;
		}

		// Host only: a fresh engine has no ad cached or open.
		public static void Reset()
		{
			cachedInterstitials.Clear();
			impressionOpen = false;
		}

		// Host only: the ad network has an interstitial ready for this location.
		public static void DeliverInterstitial(string location)
		{
			EngineHost.Print("Chartboost: interstitial delivered " + location);
			if (!cachedInterstitials.Contains(location))
			{
				cachedInterstitials.Add(location);
			}
		}
	}
}
