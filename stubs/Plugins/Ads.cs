// Stands in for the Unity Ads plug-in.
using System.Collections.Generic;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static List<string> Shown = new List<string>();
		private static string gameId;

		public static void Initialize(string id, bool testMode) {
			gameId = id;
		}

		public static bool isReady() {
			return !string.IsNullOrEmpty(gameId);
		}

		public static void Show() {
			Show("");
		}

		public static void Show(string zone) {
			// Only records and logs the zone; Unity Ads would play an ad.
			Shown.Add(zone);
			Debug.Log("[Advertisement] Showing ad " + (zone == "" ? "(default)" : zone) + ", " + Shown.Count + " shown");
		}
	}
}
