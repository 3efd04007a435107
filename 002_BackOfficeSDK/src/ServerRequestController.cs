/*
 * A promise that sends a server request at construction and resolves with the response only after
 * any error UI is finished. Client errors show an error window and resolve once it completes.
 * Other failures show a no-connection window, where retry sends the same request again and any
 * other choice resolves with the failed response. Successful responses resolve at once.
 */
using System;

namespace BackOfficeSDK
{
    internal class ServerRequestController<T> : Promise<ServerResponse<T>>
    {
        private readonly IWindowManager _windowManager;

        private readonly IServerRequest<T> _serverRequest;

        private readonly bool _cancelable;

        public ServerRequestController(IWindowManager windowManager, IServerRequest<T> serverRequest, bool cancelable)
        {
            _windowManager = windowManager;
            _serverRequest = serverRequest;
            _cancelable = cancelable;

            // Because sending happens in the constructor, the request is already in flight when
            // the caller attaches Done.
            Send();
        }

        private void Send()
        {
            IPromise<ServerResponse<T>> promise = _serverRequest.Send();
            promise.Done(OnResponse);
        }
        
        private void OnResponse(ServerResponse<T> response)
        {
            // Client errors are checked before isError, so a response carrying a client error gets
            // the error window, not the no-connection one.
            if (response.internalClientError != null)
            {
                OpenErrorWindow(response.internalClientError, () =>
                {
                    Resolve(response);
                });
            }
            else if (response.isError)
            {
                OpenNoConnectionWindow(() =>
                {
                    Resolve(response);
                });
            }
            else
            {
                Resolve(response);
            }
        }

        private void OpenErrorWindow(ErrorData errorData, Action callback)
        {
            _windowManager.LoadWindow<IErrorWindow>("ErrorWindow").Done(window =>
            {
                var errorWindowController = new ErrorWindowController(window, errorData);
                errorWindowController.Promise.Done(callback);
            });
        }

        private void OpenNoConnectionWindow(Action callback)
        {
            _windowManager.LoadWindow<INoConnectionWindow>("NoConnection").Done(window =>
            {
                var controller = new NoConnectionWindowController(window, _cancelable);
                controller.Promise.Done(callbackType =>
                {
                    if (callbackType == WindowCallbackType.Retry)
                    {
                        // Retry resends and leaves this promise pending. The new response runs
                        // OnResponse again and may reopen the window.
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
