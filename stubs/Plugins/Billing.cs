// Stands in for the Android and iOS billing plug-ins. Every purchase answers unpaid unless a test sets Paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingResult {
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
}

public enum GooglePurchaseState { PURCHASED, CANCELED, REFUNDED }

public class GooglePurchaseTemplate {
	public string SKU;
	public GooglePurchaseState state;
}

public class GoogleProductTemplate {
	public string SKU;
	public string price;
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionRetrieveProducsFinished;

	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<string> Consumed = new List<string>();
	public bool Paid;

	private List<GoogleProductTemplate> catalogue = new List<GoogleProductTemplate>();
	private List<Action> answers = new List<Action>();

	public void addProduct(string sku, string price) {
		GoogleProductTemplate p = new GoogleProductTemplate();
		p.SKU = sku;
		p.price = price;
		catalogue.Add(p);
	}

	public void loadStore() {
		answers.Add(delegate { Answer(ActionBillingSetupFinished, true, 0, "Billing setup finished", null); });
	}

	public void retrieveProducDetails() {
		answers.Add(delegate {
			// Prices come from addProduct's catalogue, whereas the real plug-in gets them from
			// Google Play.
			products = new List<GoogleProductTemplate>(catalogue);
			Answer(ActionRetrieveProducsFinished, true, 0, products.Count + " products retrieved", null);
		});
	}

	public void purchase(string sku) {
		bool paid = Paid;
		answers.Add(delegate {
			GooglePurchaseTemplate p = new GooglePurchaseTemplate();
			p.SKU = sku;
			p.state = paid ? GooglePurchaseState.PURCHASED : GooglePurchaseState.CANCELED;
			Answer(ActionProductPurchased, paid, paid ? 0 : -1005, paid ? "Purchased " + sku : "User canceled", p);
		});
	}

	public void consume(string sku) {
		// Only records the SKU; the real plug-in asks Google Play to consume the purchase.
		Consumed.Add(sku);
		Debug.Log("[AndroidInAppPurchaseManager] Consumed " + sku);
	}

	void Update() {
		List<Action> now = answers;
		answers = new List<Action>();
		foreach (Action a in now) {
			a();
		}
	}

	private void Answer(Action<BillingResult> action, bool success, int response, string message, GooglePurchaseTemplate purchase) {
		BillingResult r = new BillingResult();
		r.isSuccess = success;
		r.response = response;
		r.message = message;
		r.purchase = purchase;
		Debug.Log("[AndroidInAppPurchaseManager] " + message + " (response " + response + ")");
		if (action != null) {
			action(r);
		}
	}
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSStoreKitResult {
	public InAppPurchaseState State;
	public string ProductIdentifier;
	public ISN_Error Error;
}

public class IOSInAppPurchaseManager {
	public static Action<ISN_Result> OnStoreKitInitComplete;
	public static IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();
	public List<string> products = new List<string>();
}
