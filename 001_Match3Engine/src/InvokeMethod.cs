/// <summary>
/// Unity lifecycle point at which something is invoked: Start or Awake.
/// </summary>
public enum InvokeMethod
{
    OnStart,
    OnAwake
}
