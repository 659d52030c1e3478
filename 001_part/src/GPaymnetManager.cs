/*
 * Sells twelve coin and gem products through the Android in-app purchase singleton and grants
 * their rewards. init registers the SKUs, subscribes the static handlers and loads the store. A
 * successful purchase is consumed right away. A successful consume stores the SKU, order id and
 * payload on GBilling and passes them to ObveniaHash.ReceiptSignature. A failed purchase or
 * consume hides the "WaitingShop" object. Billing setup success starts the product-detail fetch,
 * and only success there sets the inited flag.
 */
using UnityEngine;


public class GPaymnetManager : MonoBehaviour 
{
	static bool _isInited = false;
	/// <summary>
	/// Passed to loadStore in init, so it must hold the app's license key before init runs.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredString base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	static string[] stateMessage = new string[] {"sku", "orderid", "payload"};
	/// <summary>
	/// Call once: each call adds the three handlers to the events again, so a second call would run
	/// every purchase and consume handler twice.
	/// </summary>
	public static void init() 
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("coin0");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("coin1");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("coin2");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("coin3");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("coin4");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("coin5");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("gem0");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("gem1");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("gem2");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("gem3");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("gem4");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("gem5");
		
		// These subscriptions are in place before loadStore, so the setup-finished event cannot
		// fire before OnBillingConnected is listening.
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore (base64EncodedPublicKey);
	

    }   
	
	
	/// <summary>
	/// Returns at once; the outcome arrives later through OnProductPurchased.
	/// </summary>
	public static void purchase(string SKU) 
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}
	
	
	public static void consume(string SKU) 
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}
	
	
	/// <summary>
	/// Consumes every inventory entry still in the PURCHASED state. Each successful consume then
	/// goes through OnProductConsumed, like a fresh purchase.
	/// </summary>
	public static void consumePurchasesInventory()
	{
		for(int i = 0; i < SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count; i++)
		{
			if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases[i].state == GooglePurchaseState.PURCHASED)
			{
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases[i].SKU);
			}
		}
	}
	
	/// <summary>
	/// Maps a SKU to its reward. For example "coin2" adds 7000 to MyCoin and "gem3" adds 250 to
	/// MyGem. Each case plays the same COIN sound and logs to both analytics services. An unknown
	/// SKU matches no case and changes nothing.
	/// </summary>
	public static void consumePurchasesConfirm(string sku)
	{
		switch(sku)
		{
			case "coin0":
				AppGlobal.self.MyCoin += 1000;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseCoin0();
				GoogleAnalytics.self.LogEventByPurchaseCoin0();
				break;
			case "coin1":
				AppGlobal.self.MyCoin += 3300;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseCoin1();
				GoogleAnalytics.self.LogEventByPurchaseCoin1();
				break;
			case "coin2":
				AppGlobal.self.MyCoin += 7000;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseCoin2();
				GoogleAnalytics.self.LogEventByPurchaseCoin2();
				break;
			case "coin3":
				AppGlobal.self.MyCoin += 13000;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseCoin3();
				GoogleAnalytics.self.LogEventByPurchaseCoin3();
				break;
			case "coin4":
				AppGlobal.self.MyCoin += 70000;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseCoin4();
				GoogleAnalytics.self.LogEventByPurchaseCoin4();
				break;
			case "coin5":
				AppGlobal.self.MyCoin += 150000;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseCoin5();
				GoogleAnalytics.self.LogEventByPurchaseCoin5();
				break;
			case "gem0":
				AppGlobal.self.MyGem += 25;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseGem0();
				GoogleAnalytics.self.LogEventByPurchaseGem0();
				break;
			case "gem1":
				AppGlobal.self.MyGem += 50;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseGem1();
				GoogleAnalytics.self.LogEventByPurchaseGem1();
				break;
			// Only gem2 to gem5 also switch the open shop window to its order sheet. The lookup is
			// by name and is skipped when no "ShopWindow" object is active.
			case "gem2":
				AppGlobal.self.MyGem += 110;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseGem2();
				GoogleAnalytics.self.LogEventByPurchaseGem2();
				{
					GameObject shopWindow = GameObject.Find("ShopWindow");
					if(shopWindow)
						shopWindow.GetComponent<ShopWindowLogic>().SetOrderSheetActive();
				}
				break;
			case "gem3":
				AppGlobal.self.MyGem += 250;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseGem3();
				GoogleAnalytics.self.LogEventByPurchaseGem3();
				{
					GameObject shopWindow = GameObject.Find("ShopWindow");
					if(shopWindow)
						shopWindow.GetComponent<ShopWindowLogic>().SetOrderSheetActive();
				}
				break;
			case "gem4":
				AppGlobal.self.MyGem += 400;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseGem4();
				GoogleAnalytics.self.LogEventByPurchaseGem4();
				{
					GameObject shopWindow = GameObject.Find("ShopWindow");
					if(shopWindow)
						shopWindow.GetComponent<ShopWindowLogic>().SetOrderSheetActive();
				}
				break;
			case "gem5":
				AppGlobal.self.MyGem += 600;
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
				FlurryManager.self.LogEventByPurchaseGem5();
				GoogleAnalytics.self.LogEventByPurchaseGem5();
				{
					GameObject shopWindow = GameObject.Find("ShopWindow");
					if(shopWindow)
						shopWindow.GetComponent<ShopWindowLogic>().SetOrderSheetActive();
				}
				break;
		}
	}
	
	
	
	/// <summary>
	/// Becomes true only after both billing setup and product-detail retrieval succeed.
	/// </summary>
	public static bool isInited
    {
        get {return _isInited;}
    }
	
	
	/// <summary>
	/// Consumes the item straight after purchase so that it can be bought again.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(purchase.SKU);
	}
	
	/// <summary>
	/// The values go onto GBilling before ReceiptSignature is called, so they are already set when
	/// that call runs.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		GBilling.self.sku = purchase.SKU;
		GBilling.self.orderid = purchase.orderId;
		GBilling.self.payload = purchase.developerPayload;
		ObveniaHash.ReceiptSignature(purchase.SKU, purchase.orderId, purchase.developerPayload);
	}

	private static void OnProductPurchased(BillingResult result) 
	{
		if (result.isSuccess) 
		{
			OnProcessingPurchasedProduct(result.purchase);
		}
		else
		{
			// Hides the waiting overlay so the shop is usable again after a failed or cancelled
			// purchase.
			GameObject obj = GameObject.Find("WaitingShop");
			if(obj)
				obj.SetActive(false);
		}
    }
	
	
	
	private static void OnProductConsumed(BillingResult result) 
	{
		if (result.isSuccess) 
		{
			OnProcessingConsumeProduct(result.purchase);
		}
		else
		{
			GameObject obj = GameObject.Find("WaitingShop");
			if(obj)
				obj.SetActive(false);
		}
    }


    /// <summary>
    /// Removes itself first, so a later setup event does not fetch product details again.
    /// </summary>
    private static void OnBillingConnected(BillingResult result) 
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if (result.isSuccess) 
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();	
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		} 
    }

    /// <summary>
    /// Unsubscribes so that it handles only one retrieval result. On failure _isInited stays false.
    /// </summary>
    private static void OnRetrieveProductsFinised(BillingResult result) 
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if (result.isSuccess) 
		{
			_isInited = true;
        }
		else 
		{
			
		}
    }
}
