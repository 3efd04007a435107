/*
 * How the game answers OnFacebookLoginRequired: with the Facebook token, or that the login was
 * cancelled or failed.
 */
namespace BackOfficeSDK
{
    public interface IFacebookTokenCallback
    {
        void SendToken(string token);

        void SendCancelled();

        void SendError();
    }
}
