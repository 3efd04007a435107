/*
 * The notifications panel's container of the special offers' sale notification (the rest of the panel
 * stands in UIGameNotificationsPanel.cs).
 */
public partial class UIGameNotificationsPanel
{
	public UISaleNotificationContainer saleNotificationContainer;
}
