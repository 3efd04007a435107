/*
 * The end of a remote configs fetch: whether it succeeded, the new A/B config waiting for ApplyAb (if
 * any) and the server's flags.
 */
namespace BackOfficeSDK
{
    public class ConfigResponse
    {
        public bool success;
        public IAbConfig newAbConfig;
        public ConfigResponseFlags flags;
    }
}
