/// <summary>
/// Behaviour that will be used when there is conflict between local saves and saves on server
/// Disabled value prevents of synchronization completely
/// </summary>
public enum AutoMergeBehaviour
{
    /// <summary>
    /// Local version of save is higher so we use it. Also we push it to server
    /// </summary>
    KeepLocalSaves,
        
    /// <summary>
    /// Server version of save is higher so we don't need to push it anywhere
    /// </summary>
    GetServerSaves,
        
    /// <summary>
    /// Autojoin is disabled so current user merge is disabled too
    /// </summary>
    Disabled
}
