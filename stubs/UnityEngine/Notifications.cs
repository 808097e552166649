// Stand-in for Unity's mobile-notifications package (Unity.Notifications.Android): channels and
// scheduled notifications are kept in memory, and the tests can read them; each one sent and each
// cancel-all is logged.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public enum Importance { Default = 3 }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }

        public AndroidNotification(string title, string text, DateTime fireTime) : this()
        {
            Title = title; Text = text; FireTime = fireTime;
        }
    }

    /// <summary>A notification sent and not cancelled, with its channel.</summary>
    public struct ScheduledNotification
    {
        public string ChannelId { get; internal set; }
        public AndroidNotification Notification { get; internal set; }
    }

    public static class AndroidNotificationCenter
    {
        /// <summary>The registered channels, in registration order (for tests).</summary>
        public static readonly List<AndroidNotificationChannel> Channels = new List<AndroidNotificationChannel>();
        /// <summary>The notifications sent and not cancelled, in sending order (for tests).</summary>
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => Channels.Add(channel);

        public static AndroidNotificationChannel[] GetNotificationChannels() => Channels.ToArray();

        public static void SendNotification(AndroidNotification notification, string channelId)
        {
            Scheduled.Add(new ScheduledNotification { ChannelId = channelId, Notification = notification });
            UnityEngine.Debug.Log("[Notifications] sent \"" + notification.Title + "\": " + notification.Text
                + " (in " + TimeSpan.FromSeconds(Math.Round((notification.FireTime - DateTime.Now).TotalSeconds)).ToString(@"d\.hh\:mm\:ss") + ", channel " + channelId + ")");
        }

        public static void CancelAllNotifications()
        {
            Scheduled.Clear();
            UnityEngine.Debug.Log("[Notifications] all cancelled");
        }
    }
}
