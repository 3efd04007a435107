/*
 * Where the SDK writes its log (DorberoId.SetLogger, RemoteConfigs.SetLogger).
 */
namespace BackOfficeSDK
{
    public interface ILogger
    {
        void LogDebug(string message);

        void LogError(string message);
    }
}
