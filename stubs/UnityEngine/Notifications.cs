// Stand-in for Unity's mobile-notifications package (Unity.Notifications.Android): channels and
// scheduled notifications are kept in memory, and the tests can read them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unity.Notifications.Android
{
    public enum Importance { None = 0, Low = 2, Default = 3, High = 4 }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }

        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id; Name = name; Description = description; Importance = importance;
        }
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

    /// <summary>A notification sent and not cancelled.</summary>
    public struct ScheduledNotification
    {
        public int Id { get; internal set; }
        public string ChannelId { get; internal set; }
        public AndroidNotification Notification { get; internal set; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly List<AndroidNotificationChannel> sChannels = new List<AndroidNotificationChannel>();
        static readonly List<ScheduledNotification> sScheduled = new List<ScheduledNotification>();
        static int sLastId;

        /// <summary>The registered channels, in registration order (for tests).</summary>
        public static IReadOnlyList<AndroidNotificationChannel> Channels => sChannels;
        /// <summary>The notifications sent and not cancelled, in sending order (for tests).</summary>
        public static IReadOnlyList<ScheduledNotification> Scheduled => sScheduled;

        public static bool Initialize() => true;

        /// <summary>Adds the channel, or replaces the one with the same Id.</summary>
        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            if (string.IsNullOrEmpty(channel.Id)) throw new Exception("Cannot register notification channel, the channel ID is not specified.");
            int i = sChannels.FindIndex(c => c.Id == channel.Id);
            if (i >= 0) sChannels[i] = channel; else sChannels.Add(channel);
        }

        public static AndroidNotificationChannel[] GetNotificationChannels() => sChannels.ToArray();

        /// <summary>Schedules the notification on the channel and returns its id.</summary>
        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            int id = ++sLastId;
            sScheduled.Add(new ScheduledNotification { Id = id, ChannelId = channelId, Notification = notification });
            return id;
        }

        public static void CancelAllNotifications() => sScheduled.Clear();
    }
}
