// Stand-in for BestHTTP's HTTPManager and logger: the game only sets the log level, which is kept.
namespace BestHTTP
{
    public static class HTTPManager
    {
        public static global::BestHTTP.Logger.DefaultLogger Logger { get; } = new global::BestHTTP.Logger.DefaultLogger();
    }
}

namespace BestHTTP.Logger
{
    public sealed class DefaultLogger
    {
        public Loglevels Level { get; set; } = Loglevels.Warning;
    }

    public enum Loglevels
    {
        All,
        Information,
        Warning,
        Error,
        Exception,
        None
    }
}
