// Stand-in for the custom Android notifications plugin's notification and its builder
// (AndroidCustomNotifications.Notifications; the project holds the plugin's AndroidNotifications, which
// hands a built notification to the plugin's Java side). A notification is the plain set of what the
// builder was given.
namespace AndroidCustomNotifications.Notifications
{
    /// <summary>
    /// The builder's constructor makes one Notification with the id, title and body; each setter
    /// writes one property and returns the builder for chaining, and build hands back that same
    /// object, so a setter called after build still changes the notification already built. A
    /// property never set keeps its default of null, zero or false.
    /// </summary>
    public class Notification
    {
        public int ID { get; internal set; }
        public long Delay { get; internal set; }
        public string Title { get; internal set; }
        public string TitleColor { get; internal set; }
        public string Body { get; internal set; }
        public string BodyColor { get; internal set; }
        public string SmallIcon { get; internal set; }
        public string LargeIcon { get; internal set; }
        public string Background { get; internal set; }
        public string ChannelId { get; internal set; }
        public string ChannelName { get; internal set; }
        public bool UseCustomLayout { get; internal set; }
        public string Ticker { get; internal set; }
        public int Defaults { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public string Sound { get; internal set; }
        public long[] VibratePattern { get; internal set; }
        public long When { get; internal set; }
        public bool IsRepeating { get; internal set; }
        public long Interval { get; internal set; }
        public int Number { get; internal set; }
        public bool AlertOnce { get; internal set; }
        public string Group { get; internal set; }
        public string SortKey { get; internal set; }
        public string AdditionalData { get; internal set; }
    }

    public class NotificationBuilder
    {
        private readonly Notification _notification;

        public NotificationBuilder(int id, string title, string body)
        {
            _notification = new Notification { ID = id, Title = title, Body = body };
        }

        public NotificationBuilder setDelay(long delayMs) { _notification.Delay = delayMs; return this; }
        public NotificationBuilder setTitleColor(string color) { _notification.TitleColor = color; return this; }
        public NotificationBuilder setBodyColor(string color) { _notification.BodyColor = color; return this; }
        public NotificationBuilder setSmallIcon(string icon) { _notification.SmallIcon = icon; return this; }
        public NotificationBuilder setLargeIcon(string icon) { _notification.LargeIcon = icon; return this; }
        public NotificationBuilder setBackground(string background) { _notification.Background = background; return this; }
        public NotificationBuilder setChannelId(string channelId) { _notification.ChannelId = channelId; return this; }
        public NotificationBuilder setChannelName(string channelName) { _notification.ChannelName = channelName; return this; }
        public NotificationBuilder setUseCustomLayout(bool useCustomLayout) { _notification.UseCustomLayout = useCustomLayout; return this; }
        public NotificationBuilder setTicker(string ticker) { _notification.Ticker = ticker; return this; }
        public NotificationBuilder setDefaults(int defaults) { _notification.Defaults = defaults; return this; }
        public NotificationBuilder setAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
        public NotificationBuilder setSound(string sound) { _notification.Sound = sound; return this; }
        public NotificationBuilder setVibrate(long[] pattern) { _notification.VibratePattern = pattern; return this; }
        public NotificationBuilder setWhen(long when) { _notification.When = when; return this; }
        public NotificationBuilder setRepeating(bool isRepeating) { _notification.IsRepeating = isRepeating; return this; }
        public NotificationBuilder setInterval(long interval) { _notification.Interval = interval; return this; }
        public NotificationBuilder setAlertOnlyOnce(bool alertOnce) { _notification.AlertOnce = alertOnce; return this; }
        public NotificationBuilder setGroup(string group) { _notification.Group = group; return this; }
        public NotificationBuilder setSortKey(string sortKey) { _notification.SortKey = sortKey; return this; }
        public NotificationBuilder setAdditionalData(string data) { _notification.AdditionalData = data; return this; }

        public Notification build()
        {
            return _notification;
        }
    }
}
