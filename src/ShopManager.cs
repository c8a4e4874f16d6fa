/*
 * Handles both coin purchases and store purchases made with real money. BuyItem checks the balance
 * and the per-item purchase count kept in PlayerPrefs under the item's id, takes the coins, stores
 * count+1 and then refreshes achievements. Start loads the Android store and sets the billing
 * callbacks. A successful purchase goes through OnProcessingConsumeProduct, which consumes the
 * product and unlocks it. The static callbacks rely on the Instance set in Awake to play buySound
 * and to clear WaitingForStoreResponse.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {

	public static ShopManager Instance;
	/// <summary>
	/// Reset to false by OnStoreTransactionComplete after any result state.
	/// </summary>
	public bool WaitingForStoreResponse;
	public AudioSource buySound;
	
	void Awake() {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		AndroidInAppPurchaseManager.instance.loadStore();
  		// These are plain assignments, so they replace any handler already set on these delegates
  		// instead of adding to it.
  		AndroidInAppPurchaseManager.ActionBillingSetupFinished = OnBillingConnected;
  		AndroidInAppPurchaseManager.ActionProductPurchased = OnProductPurchased;
	}
	
	/// <summary>
	/// Only the Purchased state unlocks content and plays the sound. The other states are only sent
	/// to analytics, and every path then reaches the final reset.
	/// </summary>
	private static void OnStoreTransactionComplete (IOSStoreKitResult result) {

		switch(result.State) {
		case InAppPurchaseState.Purchased:
			Instance.buySound.Play();
			InAppPurchase.UnlockIAP(result.ProductIdentifier);
			GoogleAnalytics.Client.SendEventHit("IAP", "Bought", result.ProductIdentifier, UserWallet.CurrentBalance);
			break;
		case InAppPurchaseState.Restored:
			GoogleAnalytics.Client.SendEventHit("IAP", "Restored", result.ProductIdentifier, UserWallet.CurrentBalance);
			break;
		case InAppPurchaseState.Deferred:
			GoogleAnalytics.Client.SendEventHit("IAP", "Deferred", result.ProductIdentifier, UserWallet.CurrentBalance);
			break;
		case InAppPurchaseState.Failed:
			Debug.Log("Transaction failed with error, code: " + result.Error.Code);
			Debug.Log("Transaction failed with error, description: " + result.Error.Description);
			GoogleAnalytics.Client.SendEventHit("IAP", "Failed", result.ProductIdentifier, result.Error.Code);
			break;
		}
		
		Instance.WaitingForStoreResponse = false;
	}
	
	private static void  OnBillingConnected(BillingResult result) 
	{
		// Unsubscribes first, so this handler runs at most once whatever the result.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if (result.isSuccess) {
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
			AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		} else {
			Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
		}
	}
	
	private static void OnProductPurchased(BillingResult result) {
		if (result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		}
		else {
			// A response of -1005 is logged as a user cancellation and tracked apart from other
			// failures.
			if (result.response == -1005) {
				Debug.LogWarning("User canceled the IAP");
				GoogleAnalytics.Client.SendEventHit("IAP", "Canceled", result.purchase.SKU, result.response);
			}
			else {
				Debug.LogWarning("IAP Failed with error : " + result.response.ToString());
				GoogleAnalytics.Client.SendEventHit("IAP", "Failed", result.purchase.SKU, result.response);
			}
		}
		Debug.Log("Purchased Response: " + result.response.ToString() + " " + result.message);
	}
	
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.state) {
		case GooglePurchaseState.PURCHASED:
			
			/// Consume it so that the payer can purchase again.
			AndroidInAppPurchaseManager.instance.consume(purchase.SKU);
			// Unlocks right after asking the store to consume the product, so repeat buys of the
			// same SKU also unlock.
			InAppPurchase.UnlockIAP(purchase.SKU);
			Instance.buySound.Play();
			GoogleAnalytics.Client.SendEventHit("IAP", "Bought", purchase.SKU, UserWallet.CurrentBalance);
			break;
		case GooglePurchaseState.CANCELED:
			GoogleAnalytics.Client.SendEventHit("IAP", "Canceled", purchase.SKU, 0);
			break;
		case GooglePurchaseState.REFUNDED:
			GoogleAnalytics.Client.SendEventHit("IAP", "Refunded", purchase.SKU, 0);
			break;
		}
	}
	
	private static void OnStoreKitInitComplete(ISN_Result result) {
		// Unsubscribes itself before checking the result, like OnBillingConnected.
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
		if(result.IsSucceeded) {
			Debug.Log ("Inited successfully, Avaliable products count: " + IOSInAppPurchaseManager.instance.products.Count);
			InAppPurchase.UpdateAllIAPPriceDisplay();
		} else {
			Debug.Log("StoreKit Init Failed.  Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Description);
		}
	}
	
	/// <summary>
	/// Buy or update UI after click on buy/update button
	/// </summary>
	public void BuyItem(ShopItem item) {
		// A price equal to the balance passes, for example price 50 with balance 50.
		if (item.ItemPrice > UserWallet.CurrentBalance) {
			Debug.LogWarning("[ShopManager] User doesn't have enough money to buy this.");
			return;
		}
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so an item never bought reads as 0.
		int purchaseCount = PlayerPrefs.GetInt(item.ItemId);
		
		if (purchaseCount != 0 && item.Consumable == false) {
			Debug.LogWarning("[ShopManager] Item can't be purchased more than once.");
			return;
		}
		UserWallet.RemoveMoneyFromBalance(item.ItemPrice);
		// For example, a consumable bought twice stores 2 under its ItemId.
		PlayerPrefs.SetInt(item.ItemId, purchaseCount+1);
		PlayerPrefs.Save();
		GoogleAnalytics.Client.SendEventHit("Shop", "Buy", item.ItemId, item.ItemPrice);

		// The null check lets purchases work in scenes that have no AchievementManager.
		if (AchievementManager.Instance != null)
		{
			AchievementManager.Instance.UpdateAllAchievements();
		}
	}
	
	public void BuyIAPItem(InAppPurchase item) {
		
		/// Because if we used lowercases in Google Play Developper console, 
		/// Unity save ids in lowercase on device.
		string iap = item.ItemId.Trim().ToLower();
		// The id sent is the trimmed lowercase form, for example " Coins_100 " becomes
		// "coins_100".
		AndroidInAppPurchaseManager.instance.purchase(iap);
	}
	
	public float GetPurchasesCompletionPercentage() {
		// Counts only ShopItem components that FindObjectsOfType finds, which are active objects
		// in loaded scenes, including subclasses such as SC_Selector.
		ShopItem[] AllItems = FindObjectsOfType<ShopItem>();
		int AllItemsLength = AllItems.Length;
		
		if (AllItemsLength == 0) {
			Debug.LogError("[ShopManager] GetPurchasesCompletionPercentage : No ShopItem found in scene, returning percentage of zero");
			return 0f;
		}
		
		int ItemsBought = 0;
		
		foreach (ShopItem si in AllItems) {
			if (UserWallet.IsPurchased(si.ItemId))
			{
				ItemsBought ++;
			}
		}
		
		// For example, 3 bought out of 12 found gives (3/12)*100 = 25.
		return ((float)ItemsBought/AllItemsLength) * 100f;
	}
}
