/*
 * Schedules local Android notifications through a scene-wide instance set in Awake. Each distinct
 * title gets its own channel, registered the first time that title is sent. Start cancels every
 * pending notification, so ones scheduled earlier are cleared when this object starts.
 */
using System.Linq;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour {
    private static NotificationManager mInstance;

    public static NotificationManager Instance => mInstance;

    private void Awake() {
        mInstance = this;
    }

    public void SendNotification(string title, string dialoge, int minute) {
        // The channel id comes from the title, so notifications with the same title share a
        // channel.
        string chanelType = "Chanel " + title;
        if (!AndroidNotificationCenter.GetNotificationChannels().ToList().Exists(x => x.Id == chanelType)) {
            AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel() {
                Id = chanelType,
                Name = "Channel" + chanelType,
                Importance = Importance.Default,
                Description = "notifications" + chanelType,
            });
        }
        AndroidNotification notification = (new AndroidNotification() {
            Title = title,
            Text = dialoge,
            FireTime = System.DateTime.Now.AddMinutes(minute),
            LargeIcon = "large_icon",
            SmallIcon = "small_icon",
        });
        AndroidNotificationCenter.SendNotification(notification, chanelType);
    }

    void Start() {
        AndroidNotificationCenter.CancelAllNotifications();
    }
}
