/*
 * The shop's bridge to the publisher's server through TorleTor. Each request is a table of values
 * written as JSON and encoded with TorleTorFunc.encode into the field "hash" (as TorleTor.Login does),
 * posted to <server>/Mandalgo/<Name>.php; the server answers with a packet of the same Compile name, or
 * with a "Failed" packet when it refuses (an unknown sku, a receipt not issued or already used, ...):
 *   PayLoad           {sku}                                       -> sku, payload   -> the store purchase
 *   ReceiptSignature  {sku, orderId, payload}                     -> result=OK      -> GBilling.consumePurchasesConfirm
 *   GoodsOrder        {sku, orderId, payload, name, address, phone} -> result=OK    -> ShopWindowLogic.SetNotifySuccessfullyOrder
 *   GetVersion        {}                                          -> version        -> Title.VersionCheckResult
 * Until TorleTor is connected the requests wait; the first one connects to the server named by the
 * setting (environment variable) TORLETOR_SERVER, TorleTor's folder on the server. No setting, a refused
 * connection, a failed request, a "Failed" answer or an answer other than OK closes the shop's waiting
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ObveniaHash
{
	const string APP = "Mandalgo";

	static readonly List<KeyValuePair<string, string>> waiting = new List<KeyValuePair<string, string>>();
	static TorleTorEventListener listener;
	static GameObject host;
	static bool connecting;

	public static void PayLoad(string sku)
	{
		Hashtable table = new Hashtable();
		table.Add("sku", sku);

		Send("PayLoad", table);
	}

	public static void ReceiptSignature(string sku, string orderId, string payload)
	{
		Hashtable table = new Hashtable();
		table.Add("sku", sku);
		table.Add("orderId", orderId);
		table.Add("payload", payload);

		Send("ReceiptSignature", table);
	}

	public static void GoodsOrder(string sku, string orderId, string payload, string name, string address, string phone)
	{
		Hashtable table = new Hashtable();
		table.Add("sku", sku);
		table.Add("orderId", orderId);
		table.Add("payload", payload);
		table.Add("name", name);
		table.Add("address", address);
		table.Add("phone", phone);

		Send("GoodsOrder", table);
	}

	public static void GetVersion()
	{
		Send("GetVersion", new Hashtable());
	}

	/// <summary>
	/// Posts the table to the application's page on the server (MandalgoHash sends through here too).
	/// </summary>
	public static void Send(string name, Hashtable table)
	{
		Listen();

		if (TorleTor.IsConnect() && TorleTor.data.http)
		{
			Post(name, table.toJson());
			return;
		}

		// A connection is under way while its transport lives; else this request starts a new one.
		bool fresh = !connecting || !TorleTor.data.http;
		if (fresh) waiting.Clear();
		waiting.Add(new KeyValuePair<string, string>(name, table.toJson()));
		if (fresh) Connect();
	}

	/// <summary>
	/// Encoded only once connected, since TorleTor.Connect sets the key.
	/// </summary>
	static void Post(string name, string json)
	{
		TorleTorHTTPPost post = new TorleTorHTTPPost();
		post.Register("hash", TorleTorFunc.encode(json));

		TorleTor.Function(name, post);
	}

	static void Connect()
	{
		string server = Environment.GetEnvironmentVariable("TORLETOR_SERVER");
		if (TorleTorFunc.IsBlank(server))
		{
			OnConnectFailed();
			return;
		}
		connecting = true;

		if (host == null)
		{
			host = new GameObject("TorleTor");
			UnityEngine.Object.DontDestroyOnLoad(host);
		}

		TorleTor.Connect(host.transform, server, APP, APP);
	}

	static void Listen()
	{
		if (listener != null) return;

		listener = new TorleTorEventListener(OnReceive);
		TorleTor.AddListener(listener);
		TorleTor.onConnect += OnConnect;
		TorleTor.onConnectFailed += OnConnectFailed;
		TorleTor.onFailed += OnFailed;
		TorleTor.onProtocolError += OnProtocolError;
	}

	static void OnConnect(TorleTorParameter col)
	{
		connecting = false;

		List<KeyValuePair<string, string>> requests = new List<KeyValuePair<string, string>>(waiting);
		waiting.Clear();
		foreach (KeyValuePair<string, string> request in requests)
		{
			Post(request.Key, request.Value);
		}
	}

	static void OnConnectFailed()
	{
		connecting = false;
		waiting.Clear();
		Debug.LogWarning("ObveniaHash: no server set (TORLETOR_SERVER) or it could not be reached");
		CloseWaiting();
	}

	static void OnFailed(TorleTorParameter col)
	{
		CloseWaiting();
	}

	static void OnProtocolError(WWW www)
	{
		// An answer to the connection itself that can't be read leaves the waiting requests unsent.
		if (connecting && !TorleTor.IsConnect())
		{
			OnConnectFailed();
			return;
		}
		CloseWaiting();
	}

	static bool OnReceive(string compile, TorleTorParameter col)
	{
		if (TorleTorFunc.IsEquals(compile, "PayLoad"))
		{
			// The purchase is made for the sku the shop set on GBilling, with the server's payload.
			if (GBilling.self != null && GPaymnetManager.isInited)
			{
				GBilling.self.Purchase(col.Get("payload"));
			}
			else
			{
				CloseWaiting();
			}
			return true;
		}
		else if (TorleTorFunc.IsEquals(compile, "ReceiptSignature"))
		{
			if (TorleTorFunc.IsEquals(col.Get("result"), "OK") && GBilling.self != null)
			{
				GBilling.self.consumePurchasesConfirm();
			}
			CloseWaiting();
			return true;
		}
		else if (TorleTorFunc.IsEquals(compile, "GoodsOrder"))
		{
			if (TorleTorFunc.IsEquals(col.Get("result"), "OK"))
			{
				GameObject shopWindow = GameObject.Find("ShopWindow");
				if (shopWindow && shopWindow.GetComponent<ShopWindowLogic>())
				{
					shopWindow.GetComponent<ShopWindowLogic>().SetNotifySuccessfullyOrder();
				}
			}
			CloseWaiting();
			return true;
		}
		else if (TorleTorFunc.IsEquals(compile, "GetVersion"))
		{
			Title title = UnityEngine.Object.FindObjectOfType<Title>();
			if (title)
			{
				title.VersionCheckResult(col.GetFloat("version"));
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The shop's waiting window, shown while the stock, a purchase or an order is under way.
	/// </summary>
	public static void CloseWaiting()
	{
		GameObject objectWaiting = GameObject.Find("WaitingShop");
		if (objectWaiting)
		{
			objectWaiting.SetActive(false);
		}
	}
}
