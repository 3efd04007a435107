/*
 * Returns true only when a client error exists and its code is TokenExpired; a response without an
 * error gives false.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    static class ServerResponseExtensions
    {
        public static bool IsTokenExpiredError<T>(this ServerResponse<T> response)
        {
            return response.internalClientError != null && response.internalClientError.code == ClientErrorType.TokenExpired;
        }
    }
}
