/*
 * A shop item for a store product. On Start it finds its price label and subscribes to the
 * product-retrieval event. When a retrieval succeeds, every such item shows the price of the
 * product whose SKU equals its trimmed, lower-cased ItemId. Buying is handed to ShopManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppPurchase : ShopItem {

	void Start() {
		PriceText = GetComponentInChildren<Text>();
		// The handler is one static method, so removing it before adding it keeps several items
		// from subscribing it more than once.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnProductsRetrieved;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnProductsRetrieved;
	}

	public override void BuyThisItem() {
		ShopManager.Instance.BuyIAPItem(this);
	}

	private static void OnProductsRetrieved(BillingResult result) {
		if (result.isSuccess) {
			UpdateAllIAPPriceDisplay();
		}
	}

	/// <summary>
	/// Records the purchase of a product the way ShopManager.BuyItem does.
	/// </summary>
	public static void UnlockIAP(string productId) {
		// Counts purchases under the product id: the first purchase raises 0 to 1, the next to 2.
		PlayerPrefs.SetInt(productId, PlayerPrefs.GetInt(productId) + 1);
		PlayerPrefs.Save();
	}

	public static void UpdateAllIAPPriceDisplay() {
		foreach (InAppPurchase iap in FindObjectsOfType<InAppPurchase>()) {
			string sku = iap.ItemId.Trim().ToLower();
			foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.instance.products) {
				if (p.SKU == sku) {
					iap.PriceText.text = p.price;
				}
			}
		}
	}
}
