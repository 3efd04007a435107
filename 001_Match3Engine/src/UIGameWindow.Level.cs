/*
 * The part of the garden's main window that opens a match-3 level's window
 * (UIMatch3TaskAdvancedWindow, TasksForLevelAdvanced) for a kind of match-3; the town's members stand
 * in UIGameWindow.Town.cs.
 */
using Match3Engine;

public partial class UIGameWindow
{
	private const string LEVEL_WINDOW = "TasksForLevelAdvanced";

	// Sets up the level of that kind of match-3 and opens its window.
	public void OnStartMatch3ButtonClick(Match3Type type = Match3Type.Default, string promoType = null)
	{
		AdditionalMatch3Data data = MonoSingleton<GameController>.Instance.GetMatch3Data(type, promoType);
		LevelLoadController.Match3Type = data.type;
		LevelLoadController.PromoType = data.promoType;
		LevelLoadController.CurrentLevel = data.level;
		UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(LEVEL_WINDOW).OpenWindow();
	}
}
