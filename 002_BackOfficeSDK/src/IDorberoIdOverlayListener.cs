/*
 * The game's side of the Dorbero ID overlay: told when it closes or fails, asked for a Facebook
 * token when the player picks Facebook, and told when a Facebook or Play Games link is dropped.
 */
namespace BackOfficeSDK
{
    public interface IDorberoIdOverlayListener
    {
        void OnOverlayClosed(Account account);

        void OnOverlayError(string reason);

        void OnFacebookLoginRequired(IFacebookTokenCallback facebookTokenCallback);

        void OnFacebookUnlinked();

        void OnGooglePlayGamesUnlinked();
    }
}
