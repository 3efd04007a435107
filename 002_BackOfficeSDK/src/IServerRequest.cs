/*
 * A request to a back-office server that can be sent (again) and answers with a ServerResponse.
 */
namespace BackOfficeSDK
{
    internal interface IServerRequest<T>
    {
        IPromise<ServerResponse<T>> Send();
    }
}
