// Plain stand-in for the Chartboost ad SDK's more-apps page: caching makes content available,
// showing raises didDisplayMoreApps and uses the content up; the host's dismissMoreApps stands for
// the player closing the page.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation MainMenu = new CBLocation();
	}

	public static class Chartboost
	{
		static bool cached;

		public static event Action<CBLocation> didDisplayMoreApps, didDismissMoreApps, didCloseMoreApps;

		public static void cacheMoreApps (CBLocation location) { cached = true; }

		public static bool hasMoreApps (CBLocation location) { return cached; }

		public static void showMoreApps (CBLocation location)
		{
			if (!cached) return;
			cached = false;
			didDisplayMoreApps?.Invoke(location);
		}

		/// <summary>Host call: the player closes the more-apps page.</summary>
		public static void dismissMoreApps (CBLocation location) { didDismissMoreApps?.Invoke(location); }
	}
}
