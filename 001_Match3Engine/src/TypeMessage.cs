/// <summary>
/// Internal message kinds for connection, loading, purchase and memory notices.
/// </summary>
internal enum TypeMessage
{
    CheckConnection,
    FirstLoad,
    CheckConnectionFB,
    WaitForIAPInitialized,
    IAPValidationError,
    IAPSuccessful,
    ActionRequireNetwork,
    InsufficientMemory
}
