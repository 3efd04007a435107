/*
 * A promise of Game Center credentials that starts the login as soon as it is built. A network
 * error opens a cancelable no-connection window. There, Retry repeats the login and Close resolves
 * with the failed response, while any other response resolves at once. Unlike the Facebook and
 * Google sign-in controllers, it shows no canvas button to cancel.
 */
namespace BackOfficeSDK
{
    internal class GameCenterLoginRequestController: Promise<GameCenterCredentialsResponse>
    {
        private readonly IWindowManager _windowManager;
        private readonly IGameCenterLoginService _gameCenterLoginService;

        public GameCenterLoginRequestController(IWindowManager windowManager, IGameCenterLoginService gameCenterLoginService)
        {
            _windowManager = windowManager;
            _gameCenterLoginService = gameCenterLoginService;

            Send();
        }

        private void Send()
        {
            IPromise<GameCenterCredentialsResponse> gameCenterLoginPromise = _gameCenterLoginService.Login();
            gameCenterLoginPromise.Done(response =>
            {
                if (response.isNetworkError)
                {
                    // The failed response is kept so the caller still receives it after the user
                    // picks Close.
                    OpenNoConnectionWindow(() => Resolve(response));
                }
                else
                {
                    Resolve(response);
                }
            });
        }

        private void OpenNoConnectionWindow(System.Action callback)
        {
            _windowManager.LoadWindow<INoConnectionWindow>("NoConnection").Done(window =>
            {
                NoConnectionWindowController noConnectionWindowController =
                    new NoConnectionWindowController(window, true);
                noConnectionWindowController.Promise.Done(callbackType =>
                {
                    if (callbackType == WindowCallbackType.Retry)
                    {
                        // A retry resolves nothing itself, so the promise resolves once, from
                        // whichever attempt ends the chain.
                        Send();
                    }
                    else
                    {
                        callback();
                    }
                });
            });
        }
    }
}
