// Stand-in for the OneSignal plug-in's Android platform (OneSignalPlatform): there is no push service, so the
// device registration and pause state are kept here and logged; a notification's JSON
// {"message": "...", "additionalData": {...}} is parsed and handed to the game's handler, active while the
// app is in the foreground. The game sets no log level and uses no tags.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class OneSignalAndroid : OneSignalPlatform
{
	readonly string appId;
	readonly string googleProjectNumber;
	bool paused;

	public OneSignalAndroid(string appId, string googleProjectNumber)
	{
		this.appId = appId;
		this.googleProjectNumber = googleProjectNumber;
	}

	public void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel) { }
	public void SendTag(string tagName, string tagValue) { }
	public void SendTags(IDictionary<string, string> tags) { }
	public void GetTags() { }
	public void DeleteTag(string key) { }
	public void DeleteTags(IList<string> keys) { }
	public void IdsAvailable() { }

	public void RegisterForPushNotifications()
	{
		Debug.Log("OneSignal: registered app " + appId + " (sender " + googleProjectNumber + ") as player " + Guid.NewGuid());
	}

	public void OnApplicationPause(bool paused)
	{
		this.paused = paused;
	}

	// The additional data's values as text, as the game reads them.
	public void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived)
	{
		using (JsonDocument doc = JsonDocument.Parse(jsonString))
		{
			JsonElement root = doc.RootElement;
			JsonElement e;
			string message = root.GetProperty("message").GetString();
			Dictionary<string, object> additionalData = null;
			if (root.TryGetProperty("additionalData", out e))
			{
				additionalData = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					additionalData[p.Name] = p.Value.ToString();
			}
			Debug.Log("OneSignal: notification " + message);
			notificationReceived(message, additionalData, !paused);
		}
	}
}
