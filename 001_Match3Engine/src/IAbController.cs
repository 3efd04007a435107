/// <summary>
/// Returns the Match3 Ab group as a string.
/// </summary>
public interface IAbController
{
    string GetMatch3AbGroup();
}
