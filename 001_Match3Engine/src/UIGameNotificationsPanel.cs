/*
 * The notifications panel of the garden's main window: it holds the container of the special offers'
 * sale notification.
 */
using UnityEngine;

public class UIGameNotificationsPanel : MonoBehaviour
{
	public UISaleNotificationContainer saleNotificationContainer;
}
