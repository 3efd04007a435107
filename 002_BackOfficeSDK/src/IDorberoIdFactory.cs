/*
 * Makes the parts of DorberoIdService: its local storage, canvas manager, server client, the
 * platform's apps service and sign-in services.
 */
namespace BackOfficeSDK
{
    internal interface IDorberoIdFactory
    {
        DorberoIdLocalStorage CreateLocalStorage(bool isProduction);

        ICanvasManager CreateCanvasManager();

        DorberoIdServer CreateServer(short applicationId, bool isProduction);

        IUserAppsService CreateUserAppsService();

        ISocialLoginFactory CreateSocialLoginFactory();
    }
}
