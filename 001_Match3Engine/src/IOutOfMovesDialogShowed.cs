/// <summary>
/// Event handler invoked with the out-of-moves dialog that was shown.
/// </summary>
public interface IOutOfMovesDialogShowed : IEventHandler
{
    void Handle(UIOutOfMovesWindow dialog);
}
