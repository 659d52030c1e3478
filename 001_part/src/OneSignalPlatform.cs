/*
 * Interface for a platform back end for OneSignal push notifications. It covers registration,
 * sending, reading and deleting tags, pause handling and id lookup. GetTags and IdsAvailable
 * return void, so their results do not come back from the call itself.
 */
using System.Collections.Generic;

public interface OneSignalPlatform {
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
    void RegisterForPushNotifications();
    void SendTag(string tagName, string tagValue);
    void SendTags(IDictionary<string, string> tags);
    void GetTags();
    void DeleteTag(string key);
    void DeleteTags(IList<string> keys);
    void OnApplicationPause(bool paused);
    void IdsAvailable();
    void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
