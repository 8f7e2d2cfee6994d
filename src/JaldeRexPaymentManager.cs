using System.Collections.Generic;

/// <summary>
/// Google Play billing for the shop's energy packs. Energy is added only for a purchase that
/// billing reports as paid.
/// </summary>
public static class JaldeRexPaymentManager
{
	public delegate void StoreDataAction(List<GoogleProductTemplate> Products);
	public static event StoreDataAction OnStoreDataLoaded;

	/// <summary>
	/// The energy in each pack the shop sells.
	/// </summary>
	private static readonly Dictionary<string, int> EnergyPacks = new Dictionary<string, int>
	{
		{"energypack1", 10},
		{"energypack2", 25},
		{"energypack3", 60},
		{"bigenergypack", 150},
		{"megaenergypack", 400}
	};

	private static bool ListenersAdded = false;

	public static void init()
	{
		// init runs on every shop enable, so the products and listeners are registered once.
		if(!ListenersAdded)
		{
			foreach(string SKU in EnergyPacks.Keys)
			{
				AndroidInAppPurchaseManager.Client.AddProduct(SKU);
			}
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			ListenersAdded = true;
		}
		AndroidInAppPurchaseManager.Client.LoadStore();
	}

	public static void purchase(string SKU)
	{
		AndroidInAppPurchaseManager.Client.Purchase(SKU);
	}

	private static void OnBillingConnected(BillingResult result)
	{
		if(result.IsSuccess && OnStoreDataLoaded != null)
		{
			OnStoreDataLoaded(AndroidInAppPurchaseManager.Client.Inventory.Products);
		}
	}

	private static void OnProductPurchased(BillingResult result)
	{
		if(result.IsSuccess && EnergyPacks.ContainsKey(result.Purchase.SKU))
		{
			User.currentUser.AddUserEnergy(EnergyPacks[result.Purchase.SKU]);
		}
	}
}
