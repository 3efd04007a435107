/// <summary>
/// Interface for deep debug mode activation (by input on UI or custom input actions)
/// </summary>
public interface IDebugModeActivator : IEventHandler
{
    /// <summary>
    /// A single call switches debug mode on or off, depending on the bool passed.
    /// </summary>
    void SetDebugMode(bool enable);
}
