/*
 * SessionAssistant's part that waits on the out-of-moves window (UIOutOfMovesWindow): the goals and
 * the deal for the level's fail of that number, set as the window opens.
 */
namespace Match3Engine
{
    public partial class SessionAssistant
    {
        partial void SetOutOfMovesData(UIBaseWindow window, int failNumber)
        {
            ((UIOutOfMovesWindow)window).SetData(logic.Progress, failNumber);
        }
    }
}
