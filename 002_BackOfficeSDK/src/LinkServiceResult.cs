/*
 * Immutable result of linking an external service to an account. It holds either Success with the
 * account, or an error type with a null account. Instances come only from the internal factory
 * methods, and the generic overload turns a server response into an error type.
 */
namespace BackOfficeSDK
{
    public class LinkServiceResult
    {
        public readonly LinkServiceResultType type;

        public readonly Account account;

        private LinkServiceResult(Account account)
        {
            type = LinkServiceResultType.Success;
            this.account = account;
        }

        private LinkServiceResult(LinkServiceResultType errorType)
        {
            type = errorType;
        }

        internal static LinkServiceResult CreateSuccessfulResult(Account account)
        {
            return new LinkServiceResult(account);
        }

        internal static LinkServiceResult CreateErrorResult(LinkServiceResultType errorType)
        {
            return new LinkServiceResult(errorType);
        }

        /// <summary>
        /// Client errors map by code: 7 to DorberoIdTokenExpired, 9 to
        /// ServiceAlreadyLinkedToAnotherUser, 6 to FacebookTokenIsNotValid, 20 to
        /// GooglePlayTokenIsNotValid, and any other code to InternalServerError. For example, a
        /// response whose client error has code 9 yields ServiceAlreadyLinkedToAnotherUser. A
        /// response with no client error yields NetworkError whatever its isError flag.
        /// </summary>
        internal static LinkServiceResult CreateErrorResult<T>(ServerResponse<T> response)
        {
            LinkServiceResultType type;
            if (response.internalClientError != null)
            {
                switch (response.internalClientError.code)
                {
                    case 7:
                        type = LinkServiceResultType.DorberoIdTokenExpired;
                        break;
                    case 9:
                        type = LinkServiceResultType.ServiceAlreadyLinkedToAnotherUser;
                        break;
                    case 6:
                        type = LinkServiceResultType.FacebookTokenIsNotValid;
                        break;
                    case 20:
                        type = LinkServiceResultType.GooglePlayTokenIsNotValid;
                        break;
                    default:
                        type = LinkServiceResultType.InternalServerError;
                        break;
                }
            }
            else
            {
                type = LinkServiceResultType.NetworkError;
            }

            return new LinkServiceResult(type);
        }

        public bool IsSuccessful()
        {
            return type == LinkServiceResultType.Success;
        }
    }
}
