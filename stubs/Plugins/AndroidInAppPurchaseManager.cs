// Stand-in for the Android Native plug-in's Google Play billing client (AndroidInAppPurchaseManager) with an in-memory store.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate {
	public string SKU;
	public string LocalizedPrice;
	public string Title;
}

public class GooglePurchaseTemplate {
	public string SKU;
	public string OrderId;
	public GooglePurchaseState PurchaseState;
}

public class AndroidInventory {
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
}

public class BillingResult {
	public readonly bool IsSuccess;
	public readonly string Message;
	public readonly GooglePurchaseTemplate Purchase;

	public BillingResult(bool isSuccess, string message, GooglePurchaseTemplate purchase) {
		IsSuccess = isSuccess;
		Message = message;
		Purchase = purchase;
	}

	public bool IsFailure {
		get { return !IsSuccess; }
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

	private class StoreItem {
		public readonly string Price;
		public readonly string Title;

		public StoreItem(string price, string title) {
			Price = price;
			Title = title;
		}
	}

	private class PendingPurchase {
		public string SKU;
		public bool Approved;
	}

	// What the store sells, by SKU.
	private readonly Dictionary<string, StoreItem> storePrices = new Dictionary<string, StoreItem> {
		{ "energypack1", new StoreItem("$0.99", "Energy Pack 1") },
		{ "energypack2", new StoreItem("$1.99", "Energy Pack 2") },
		{ "energypack3", new StoreItem("$4.99", "Energy Pack 3") },
		{ "bigenergypack", new StoreItem("$9.99", "Big Energy Pack") },
		{ "megaenergypack", new StoreItem("$19.99", "Mega Energy Pack") },
	};

	private readonly List<string> registeredSkus = new List<string>();
	private readonly AndroidInventory inventory = new AndroidInventory();
	private readonly Queue<PendingPurchase> pendingPurchases = new Queue<PendingPurchase>();
	private bool approveNextPurchase;
	private int lastOrderNumber;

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
			StoreItem item;
			if (!storePrices.TryGetValue(sku, out item)) {
				continue;
			}
			GoogleProductTemplate product = new GoogleProductTemplate();
			product.SKU = sku;
			product.LocalizedPrice = item.Price;
			product.Title = item.Title;
			inventory.Products.Add(product);
		}
		ActionBillingSetupFinished?.Invoke(new BillingResult(true, "Billing set up: " + inventory.Products.Count + " products", null));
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
		BillingResult result;
		if (!storePrices.ContainsKey(pending.SKU ?? string.Empty)) {
			purchase.PurchaseState = GooglePurchaseState.CANCELED;
			result = new BillingResult(false, "Item unavailable: " + pending.SKU, purchase);
		} else if (!pending.Approved) {
			purchase.PurchaseState = GooglePurchaseState.CANCELED;
			result = new BillingResult(false, "Payment was not completed for " + pending.SKU, purchase);
		} else {
			lastOrderNumber++;
			purchase.OrderId = "order_" + lastOrderNumber;
			purchase.PurchaseState = GooglePurchaseState.PURCHASED;
			result = new BillingResult(true, "Purchase completed: " + pending.SKU, purchase);
		}
		ActionProductPurchased?.Invoke(result);
	}
}
