/*
 * Loads the stock of the shop's goods from the publisher's server (through ObveniaHash's request, page
 * GoodsStock, table {}). The answer "GoodsStock" gives a count per sku ("gem2=10&gem3=0..."); every
 * buy button of the open shop whose sku is listed is enabled while its count is above zero, and the
 * shop's waiting window, open while the stock loads, is closed.
 */
using System.Collections;
using UnityEngine;

public static class MandalgoHash
{
	static TorleTorEventListener listener;

	public static void LoadGoodsStock()
	{
		if (listener == null)
		{
			listener = new TorleTorEventListener(OnReceive);
			TorleTor.AddListener(listener);
		}

		ObveniaHash.Send("GoodsStock", new Hashtable());
	}

	static bool OnReceive(string compile, TorleTorParameter col)
	{
		if (!TorleTorFunc.IsEquals(compile, "GoodsStock")) return false;

		ObveniaHash.CloseWaiting();
		ShopWindowLogic shop = Object.FindObjectOfType<ShopWindowLogic>();
		if (shop == null) return true;

		foreach (ChagoShopBuyButtonLogic item in shop.GetComponentsInChildren<ChagoShopBuyButtonLogic>(true))
		{
			string count = col.Get((item.isCoin ? "coin" : "gem") + item.index.ToString());
			if (count != null)
			{
				item.GetComponent<UIButton>().isEnabled = int.Parse(count) > 0;
			}
		}
		return true;
	}
}
