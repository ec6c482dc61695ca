// Stand-in for SimpleAndroidNotifications' NotificationManager: the device's reminder list.
// Scheduled reminders are kept with their delay until cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        static int lastId;
        /// <summary>The reminders scheduled and not cancelled, by id.</summary>
        public static readonly Dictionary<int, NotificationParams> Scheduled = new Dictionary<int, NotificationParams>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            int id = ++lastId;
            Scheduled[id] = new NotificationParams { Id = id, Delay = delay, Title = title, Message = message, Ticker = message, SmallIcon = smallIcon, SmallIconColor = smallIconColor };
            Engine.Record("Reminder " + id + " in " + delay.TotalDays + " days: " + message);
            return id;
        }

        public static void Cancel(int id) { Scheduled.Remove(id); }
    }
}
