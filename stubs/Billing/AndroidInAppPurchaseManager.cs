// Stand-in for Stan's Assets Android Native's AndroidInAppPurchaseManager (Google Play billing): keeps the
// products and the inventory and answers every request on a later frame through the four static actions.
// No payment can be made here, so every purchase ends unsuccessful and nothing is bought into the inventory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionProductConsumed;
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;

	public AndroidInventory inventory = new AndroidInventory();

	List<string> products = new List<string>();
	bool connected;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void addProduct(string SKU)
	{
		if (!products.Contains(SKU))
			products.Add(SKU);
	}

	public void loadStore(string base64EncodedPublicKey)
	{
		bool ok = !string.IsNullOrEmpty(base64EncodedPublicKey);
		NextFrame(() => {
			connected = ok;
			Raise(ActionBillingSetupFinished, new BillingResult(ok, ok ? "Billing set up" : "No license key"));
		});
	}

	public void retrieveProducDetails()
	{
		NextFrame(() => Raise(ActionRetrieveProducsFinished,
			new BillingResult(connected, connected ? products.Count + " products" : "Billing not set up")));
	}

	public void purchase(string SKU, string DeveloperPayload = "")
	{
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
		purchase.SKU = SKU;
		purchase.developerPayload = DeveloperPayload;
		purchase.state = GooglePurchaseState.CANCELED;
		NextFrame(() => {
			string why = !connected ? "Billing not set up" : !products.Contains(SKU) ? "Item unavailable: " + SKU : "Not paid: " + SKU;
			Raise(ActionProductPurchased, new BillingResult(false, why, purchase));
		});
	}

	public void consume(string SKU)
	{
		NextFrame(() => {
			GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == SKU && p.state == GooglePurchaseState.PURCHASED);
			if (owned != null)
				inventory.purchases.Remove(owned);
			Raise(ActionProductConsumed, new BillingResult(owned != null, owned != null ? "Consumed " + SKU : "Item not owned: " + SKU, owned));
		});
	}

	static void Raise(Action<BillingResult> action, BillingResult result)
	{
		Debug.Log("Billing: " + result.message);
		if (action != null)
			action(result);
	}
}
