/*
 * The answer to one server request: the data on success; on failure isError, and, when the server
 * refused the request itself (as opposed to a network failure), its error code and message.
 */
namespace BackOfficeSDK
{
    internal class ServerResponse<T>
    {
        public bool isError;
        public T data;
        public ErrorData internalClientError;
    }
}
