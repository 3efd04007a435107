/*
 * The garden's main window's notifications panel (notificationsPanel): the sale notification of the
 * special offer that the offers' controller shows on the garden.
 */
public partial class UIGameWindow
{
	public UIGameNotificationsPanel notificationsPanel;
}
