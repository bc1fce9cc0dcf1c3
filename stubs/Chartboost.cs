// Stand-in for the Chartboost ad SDK, an ad service that no registry serves: no ads are served here, each call prints
// what it does and where.
using System;

namespace ChartboostSDK {
	public static class CBLocation {
		public const string Default = "Default";
	}

	public static class Chartboost {
		public static void showInterstitial (string location) {
			Console.WriteLine("Chartboost: interstitial shown at " + location);
		}

		public static void cacheInterstitial (string location) {
			Console.WriteLine("Chartboost: interstitial cached at " + location);
		}

		public static void showMoreApps (string location) {
			Console.WriteLine("Chartboost: More Apps shown at " + location);
		}
	}
}
