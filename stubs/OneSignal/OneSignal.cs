// Stand-in for the OneSignal push-notification plug-in: Init keeps the game's handler, registers the device
// through the platform (OneSignalAndroid) and puts a "OneSignal" GameObject in the scene. A notification
// reaches the app as the message OnPushNotificationReceived(json) sent to that object (the host or a test
// sends it), and the platform hands it to the handler.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal : MonoBehaviour
{
	public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static OneSignalPlatform platform;
	static NotificationReceived notificationDelegate;
	static OneSignal receiver;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		notificationDelegate = inNotificationDelegate;
		// The receiving object is made again when the world it lived in is gone (a new test world).
		if (receiver == null)
		{
			GameObject go = new GameObject("OneSignal");
			receiver = go.AddComponent<OneSignal>();
			DontDestroyOnLoad(go);
		}
		if (platform != null)
			return;
		platform = new OneSignalAndroid(appId, googleProjectNumber);
		platform.RegisterForPushNotifications();
	}

	void OnPushNotificationReceived(string jsonString)
	{
		platform.FireNotificationReceivedEvent(jsonString, notificationDelegate);
	}

	void OnApplicationPause(bool paused)
	{
		platform.OnApplicationPause(paused);
	}
}
