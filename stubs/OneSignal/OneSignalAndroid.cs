// Stand-in for the OneSignal plug-in's Android platform (OneSignalPlatform): there is no push service, so the
// device registration, tags and pause state are kept here and logged; a notification's JSON
// {"message": "...", "additionalData": {...}, "isActive": true} is parsed and handed to the game's handler
// (isActive, when absent, is whether the app is in the foreground).
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class OneSignalAndroid : OneSignalPlatform
{
	readonly string appId;
	readonly string googleProjectNumber;
	OneSignal.LOG_LEVEL logLevel = OneSignal.LOG_LEVEL.INFO;
	string playerId;
	bool paused;
	readonly Dictionary<string, string> tags = new Dictionary<string, string>();

	public OneSignalAndroid(string appId, string googleProjectNumber)
	{
		this.appId = appId;
		this.googleProjectNumber = googleProjectNumber;
	}

	public void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel)
	{
		this.logLevel = logLevel;
	}

	public void RegisterForPushNotifications()
	{
		if (playerId == null)
			playerId = Guid.NewGuid().ToString();
		Log("registered app " + appId + " (sender " + googleProjectNumber + ") as player " + playerId);
	}

	public void SendTag(string tagName, string tagValue)
	{
		tags[tagName] = tagValue;
	}

	public void SendTags(IDictionary<string, string> tags)
	{
		foreach (KeyValuePair<string, string> tag in tags)
			this.tags[tag.Key] = tag.Value;
	}

	public void GetTags()
	{
		Log("tags " + JsonSerializer.Serialize(tags));
	}

	public void DeleteTag(string key)
	{
		tags.Remove(key);
	}

	public void DeleteTags(IList<string> keys)
	{
		foreach (string key in keys)
			tags.Remove(key);
	}

	public void OnApplicationPause(bool paused)
	{
		this.paused = paused;
	}

	public void IdsAvailable()
	{
		Log("player " + playerId);
	}

	public void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived)
	{
		using (JsonDocument doc = JsonDocument.Parse(jsonString))
		{
			JsonElement root = doc.RootElement;
			JsonElement e;
			string message = root.TryGetProperty("message", out e) ? e.GetString() : null;
			Dictionary<string, object> additionalData = root.TryGetProperty("additionalData", out e) ? ToObject(e) as Dictionary<string, object> : null;
			bool isActive = root.TryGetProperty("isActive", out e) ? e.GetBoolean() : !paused;
			Log("notification " + message);
			if (notificationReceived != null)
				notificationReceived(message, additionalData, isActive);
		}
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Dictionary<string, object> dict = new Dictionary<string, object>();
			foreach (JsonProperty p in e.EnumerateObject())
				dict[p.Name] = ToObject(p.Value);
			return dict;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(ToObject(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			long l;
			return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	void Log(string text)
	{
		if (logLevel >= OneSignal.LOG_LEVEL.INFO)
			Debug.Log("OneSignal: " + text);
	}
}
