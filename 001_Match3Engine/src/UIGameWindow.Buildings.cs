/*
 * The garden's main window's icons over the buildings, which the quests hide and bring back.
 */
public partial class UIGameWindow
{
	public UIBuildingIconsContainer iconsContainer;
}
