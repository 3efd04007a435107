/*
 * Server error codes that the SDK reacts to by name.
 */
namespace BackOfficeSDK
{
    internal static class ClientErrorType
    {
        public const int TokenExpired = DorberoIdConstants.ERROR_INVALID_OR_EXPIRED_TOKEN;
    }
}
