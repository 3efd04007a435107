/*
 * The rating window's play button: it closes the window and starts the next level from the main
 * window. Out of the build until UIGameWindow.OnStartMatch3ButtonClick builds (the main window's
 * level start, with the pre-level window).
 */
public partial class UITournamentRatingWindow
{
    public void OnButtonPlayClick()
    {
        CloseWindow();

        var gameWindow = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        gameWindow.OnStartMatch3ButtonClick();
    }
}
