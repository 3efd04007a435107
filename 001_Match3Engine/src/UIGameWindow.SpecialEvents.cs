/*
 * The garden's main window's special events' icons, placed by their anchors.
 */
public partial class UIGameWindow
{
	public UISpecialEventPlacements specialEventPlacements;
}
