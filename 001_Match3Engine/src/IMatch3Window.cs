/// <summary>
/// Contract for match-3 windows that build their UI for a given WindowType.
/// </summary>
public interface IMatch3Window
{
    void InitUI(WindowType type);
}
