/*
 * Keeps scheduled notifications on a shared instance, in a dictionary keyed by id.
 * ScheduleNotification only records the info here. NotificationInfo bundles every setting of one
 * notification as read-only fields.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.NotificationSystem
{
    /// <summary>Local notifications: keeps the scheduled ones, one per id.</summary>
    public class NotificationApi
    {
        public static readonly NotificationApi instance = new NotificationApi();

        /// <summary>
        /// The dictionary is public, so callers can read or remove scheduled entries directly.
        /// </summary>
        public readonly Dictionary<string, NotificationInfo> scheduled = new Dictionary<string, NotificationInfo>();

        public void ScheduleNotification(NotificationInfo info)
        {
            // Assigning through the indexer replaces an earlier entry with the same id instead of
            // throwing, so rescheduling an id keeps only the latest. A null id throws
            // ArgumentNullException.
            scheduled[info.id] = info;
        }

        public class NotificationInfo
        {
            public readonly string id, title, body, smallIcon, largeIcon;
            public readonly DateTime fireTime;
            public readonly bool repeat, showTimestamp;
            public readonly long number;
            public readonly TimeSpan repeatInterval;

            /// <summary>
            /// No argument is checked, so a fireTime in the past or a zero repeatInterval is stored
            /// as given.
            /// </summary>
            public NotificationInfo(string id, string title, string body, DateTime fireTime, bool repeat, long number, TimeSpan repeatInterval, string smallIcon, string largeIcon, bool showTimestamp)
            {
                this.id = id;
                this.title = title;
                this.body = body;
                this.fireTime = fireTime;
                this.repeat = repeat;
                this.number = number;
                this.repeatInterval = repeatInterval;
                this.smallIcon = smallIcon;
                this.largeIcon = largeIcon;
                this.showTimestamp = showTimestamp;
            }
        }
    }
}
