// Stands in for the VidCoin plug-in.
using UnityEngine;

namespace com.vidcoin.mini {
	public static class VidCoin {
		public static string GameId;

		public static void StartWithGameId(string id) {
			GameId = id;
			Debug.Log("[VidCoin] Started with game id " + id);
		}
	}
}
