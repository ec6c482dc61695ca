namespace Assets.SimpleAndroidNotifications
{
    using UnityEngine;
    using System;

    /// <summary>
    /// Custom notification parameters.
    /// </summary>
    public class NotificationParams
    {
        /// <summary>
        /// Notification ID. 
        /// </summary>
        public int Id;
        
        /// <summary>
        /// Notification delay.
        /// </summary>
        public TimeSpan Delay;
        
        /// <summary>
        /// Notification title.
        /// </summary>
        public string Title;
        
        /// <summary>
        /// Notification message.
        /// </summary>
        public string Message;
        
        /// <summary>
        /// Notification ticker. By default it is Message.
        /// </summary>
        public string Ticker;
        
        /// <summary>
        /// Notification small icon.
        /// </summary>
        public NotificationIcon SmallIcon;
        
        /// <summary>
        /// Notification small icon color. Black by default. Supported from Android 5.0.
        /// </summary>
        public Color SmallIconColor;

        /// <summary>
        /// Notification large icon.
        /// </summary>
        public string LargeIcon;
        
        /// <summary>
        /// Enable sound for notification. True by default.
        /// </summary>
        public bool Sound = true;
        
        /// <summary>
        /// Enable vibration from notification. True by default.
        /// </summary>
        public bool Vibrate = true;
        
        /// <summary>
        /// Enable LED lighting from notification. True by default.
        /// </summary>
        public bool Light = true;
    }
}
