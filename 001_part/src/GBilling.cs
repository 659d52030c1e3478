/*
 * Starts and consumes Play purchases through GPaymnetManager and AndroidInAppPurchaseManager after
 * Start calls GPaymnetManager.init. Callers set sku before calling Purchase or
 * consumePurchasesConfirm, which read it, while Purchase, Consume and ConsumePurchasesInventory do
 * nothing until isInited is true.
 */
using UnityEngine;

public class GBilling : MonoBehaviour
{
	public static GBilling self;
	private string _sku;
	private string _payload = string.Empty;
	private string _orderid = string.Empty;
	public string sku
	{
		get { return _sku; }
		set { _sku = value; }
	}
	
	public string payload
	{
		get { return _payload; }
		set { _payload = value; }
	}
	
	public string orderid
	{
		get { return _orderid; }
		set { _orderid = value; }
	}

	private void Awake()
	{
		self = this;

	}

	private void Start()
	{
		GPaymnetManager.init();

	}

	public void Purchase(string developerPayload)
	{
		if (GPaymnetManager.isInited)
		{
			payload = developerPayload;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(sku, developerPayload);
		}
		else
		{
		}
	}
	
	/// <summary>
	/// The parameter hides the sku property, and only a product that the inventory reports as
	/// bought is consumed.
	/// </summary>
	public void Consume(string sku)
	{
		if (GPaymnetManager.isInited)
		{
			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(sku))
			{
				GPaymnetManager.consume(sku);
			}
			else
			{
			}
		}
		else
		{
		}
	}
	
	public void ConsumePurchasesInventory()
	{
		if (GPaymnetManager.isInited)
		{
			GPaymnetManager.consumePurchasesInventory();
		}
		else
		{
		}

	}
	
	public void consumePurchasesConfirm()
	{
		GPaymnetManager.consumePurchasesConfirm(sku);
	}
	
}
