// Stands in for a fresh start of the plug-ins: clears the stand-ins' static state (tests call it after Engine.Reset).
using UnityEngine.Advertisements;

public static class PluginStandIns {
	public static void Reset() {
		Advertisement.Initialize(null, false);
		Advertisement.Shown.Clear();
		GoogleAnalytics.Hits.Clear();
		GooglePlayManager.Unlocked.Clear();
		GooglePlayConnection.ActionConnectionResultReceived = null;
		GameCenterManager.Progress.Clear();
		AndroidRateUsPopUp.Current = null;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = null;
		AndroidInAppPurchaseManager.ActionProductPurchased = null;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
		IOSInAppPurchaseManager.OnStoreKitInitComplete = null;
		SPFacebook.instance = new SPFacebook();
		com.vidcoin.mini.VidCoin.GameId = null;
	}
}
