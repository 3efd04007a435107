/*
 * How a DorberoId.LinkFacebook / LinkGooglePlay call ended.
 */
namespace BackOfficeSDK
{
    /// <summary>
    /// Nine outcomes: Success, then the reasons a link can fail, from SDK state and tokens to the
    /// server or network.
    /// </summary>
    public enum LinkServiceResultType
    {
        Success,
        DorberoIdInitRequired,
        ServiceNotLinkedToAnyAccount,
        DorberoIdTokenExpired,
        ServiceAlreadyLinkedToAnotherUser,
        FacebookTokenIsNotValid,
        GooglePlayTokenIsNotValid,
        InternalServerError,
        NetworkError
    }
}
