// Stand-in for the Chartboost ad SDK: no ads are fetched. cacheInterstitial marks the location
// cached; showing an interstitial (using up its cache) or the more-apps page puts it "on screen"
// and raises its display event, unless an ad is already up. The host reads hostAdOnScreen and
// closes the ad with hostCloseAd, which raises the matching dismiss event.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;

		// Host-facing: "Interstitial" or "MoreApps" while such an ad is on screen, else null.
		public static string hostAdOnScreen { get; private set; }

		static readonly HashSet<CBLocation> m_Cached = new HashSet<CBLocation>();
		static CBLocation m_ShownLocation;

		public static void cacheInterstitial(CBLocation kLocation)
		{
			m_Cached.Add(kLocation);
		}

		public static bool hasInterstitial(CBLocation kLocation)
		{
			return m_Cached.Contains(kLocation);
		}

		public static void showInterstitial(CBLocation kLocation)
		{
			if (hostAdOnScreen != null)
			{
				return;
			}
			m_Cached.Remove(kLocation);
			Show("Interstitial", kLocation, didDisplayInterstitial);
		}

		public static void showMoreApps(CBLocation kLocation)
		{
			if (hostAdOnScreen != null)
			{
				return;
			}
			Show("MoreApps", kLocation, didDisplayMoreApps);
		}

		// Host-facing: the player closes the ad on screen.
		public static void hostCloseAd()
		{
			if (hostAdOnScreen == null)
			{
				return;
			}
			Action<CBLocation> kDismiss = hostAdOnScreen == "Interstitial" ? didDismissInterstitial : didDismissMoreApps;
			hostAdOnScreen = null;
			if (kDismiss != null)
			{
				kDismiss(m_ShownLocation);
			}
		}

		static void Show(string kKind, CBLocation kLocation, Action<CBLocation> kDisplay)
		{
			hostAdOnScreen = kKind;
			m_ShownLocation = kLocation;
			if (kDisplay != null)
			{
				kDisplay(kLocation);
			}
		}
	}
}
