// Stand-in for Unity Mobile Notifications on Android (Unity.Notifications.Android; no device): keeps the channels registered.
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        None,
        Low,
        Default,
        High,
    }

    public enum LockScreenVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Importance Importance { get; set; }
        public string Description { get; set; }
        public LockScreenVisibility LockScreenVisibility { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        public static readonly List<AndroidNotificationChannel> Channels = new List<AndroidNotificationChannel>();

        /// <summary>
        /// A second channel with the same Id is added again here, while Android updates the channel
        /// already registered.
        /// </summary>
        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => Channels.Add(channel);
    }
}
