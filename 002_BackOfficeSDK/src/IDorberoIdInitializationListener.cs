/*
 * Told how DorberoId.Init ended, with the account it holds then (the cached one on failure, may be
 * null).
 */
namespace BackOfficeSDK
{
    public interface IDorberoIdInitializationListener
    {
        void OnInitialized(Account account);

        void OnInitializationFailed(Account account, string reason);
    }
}
