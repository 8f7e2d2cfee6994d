// Stand-in for the Android Native plug-in's Google Play billing client (AndroidInAppPurchaseManager) with an in-memory store.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate {
	public string SKU;
	public string LocalizedPrice;
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class AndroidInventory {
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
}

public class BillingResult {
	public readonly bool IsSuccess;
	public readonly GooglePurchaseTemplate Purchase;

	public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase) {
		IsSuccess = isSuccess;
		Purchase = purchase;
	}
}

/// <summary>
/// Billing against a store that sells five energy packs. Answers come a frame later, as from
/// the real store. No payment is ever taken, so every purchase comes back unpaid unless a test
/// has approved it.
/// </summary>
public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {

	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionProductPurchased;

	private class PendingPurchase {
		public string SKU;
		public bool Approved;
	}

	// What the store sells: the price by SKU.
	private readonly Dictionary<string, string> storePrices = new Dictionary<string, string> {
		{ "energypack1", "$0.99" },
		{ "energypack2", "$1.99" },
		{ "energypack3", "$4.99" },
		{ "bigenergypack", "$9.99" },
		{ "megaenergypack", "$19.99" },
	};

	private readonly List<string> registeredSkus = new List<string>();
	private readonly AndroidInventory inventory = new AndroidInventory();
	private readonly Queue<PendingPurchase> pendingPurchases = new Queue<PendingPurchase>();
	private bool approveNextPurchase;

	public static AndroidInAppPurchaseManager Client {
		get { return Instance; }
	}

	public AndroidInventory Inventory {
		get { return inventory; }
	}

	public void AddProduct(string SKU) {
		if (!registeredSkus.Contains(SKU)) {
			registeredSkus.Add(SKU);
		}
	}

	/// <summary>Connects to the store; next frame the inventory is filled and setup reported.</summary>
	public void LoadStore() {
		Invoke(nameof(FinishLoadStore), 0f);
	}

	private void FinishLoadStore() {
		inventory.Products.Clear();
		foreach (string sku in registeredSkus) {
			string price;
			if (!storePrices.TryGetValue(sku, out price)) {
				continue;
			}
			GoogleProductTemplate product = new GoogleProductTemplate();
			product.SKU = sku;
			product.LocalizedPrice = price;
			inventory.Products.Add(product);
		}
		ActionBillingSetupFinished?.Invoke(new BillingResult(true, null));
	}

	/// <summary>Starts the purchase flow; next frame the outcome arrives through ActionProductPurchased.</summary>
	public void Purchase(string SKU) {
		PendingPurchase pending = new PendingPurchase();
		pending.SKU = SKU;
		pending.Approved = approveNextPurchase;
		approveNextPurchase = false;
		pendingPurchases.Enqueue(pending);
		Invoke(nameof(FinishPurchase), 0f);
	}

	/// <summary>Test hook: only tests call this. The next Purchase call is paid; later ones are not.</summary>
	public void ApproveNextPurchaseForTest() {
		approveNextPurchase = true;
	}

	private void FinishPurchase() {
		if (pendingPurchases.Count == 0) {
			return;
		}
		PendingPurchase pending = pendingPurchases.Dequeue();
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
		purchase.SKU = pending.SKU;
		// Paid only for an item the store sells and a purchase a test approved.
		bool paid = storePrices.ContainsKey(pending.SKU ?? string.Empty) && pending.Approved;
		ActionProductPurchased?.Invoke(new BillingResult(paid, purchase));
	}
}
