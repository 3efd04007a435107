/*
 * Notification icon choice with a single member, Small, equal to zero.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Small
    }
}
