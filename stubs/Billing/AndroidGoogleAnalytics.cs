// Stand-in for Stan's Assets Android Native's AndroidGoogleAnalytics (Google Analytics tracker): there is no
// service to reach, so every call is logged and kept, in order, in calls for a test to read.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public List<string> calls = new List<string>();

	string trackerID;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void StartTracking()
	{
		Record("StartTracking");
	}

	public void SetTrackerID(string trackingID)
	{
		trackerID = trackingID;
		Record("SetTrackerID", trackingID);
	}

	public void CreateTransaction(string transactionId, string affiliation, float revenue, float tax, float shipping, string currencyCode)
	{
		Record("CreateTransaction", transactionId, affiliation, revenue, tax, shipping, currencyCode);
	}

	public void CreateItem(string transactionId, string name, string SKU, string category, float price, int quantity, string currencyCode)
	{
		Record("CreateItem", transactionId, name, SKU, category, price, quantity, currencyCode);
	}

	public void SendEvent(string category, string action, string label)
	{
		Record("SendEvent", category, action, label);
	}

	void Record(string method, params object[] args)
	{
		string call = method + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
		calls.Add(call);
		Debug.Log("GoogleAnalytics " + trackerID + ": " + call);
	}
}
