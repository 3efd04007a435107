/*
 * Wraps another server request and returns its promise unchanged, but also subscribes to its
 * completion. When the response carries an internal client error, the login controller is signed
 * out, while callers still see the same promise.
 */
namespace BackOfficeSDK
{
    class SocialServerRequestDecorator<T> : IServerRequest<T>
    {
        private readonly IServerRequest<T> other;
        private readonly ILoginServiceController loginServiceController;
        public SocialServerRequestDecorator(IServerRequest<T> other, ILoginServiceController loginServiceController)
        {
            this.other = other;
            this.loginServiceController = loginServiceController;
        }

        IPromise<ServerResponse<T>> IServerRequest<T>.Send()
        {
            var promise = other.Send();
            promise.Done((ServerResponse<T> resp) =>
            {
                if (resp.internalClientError != null)
                {
                    loginServiceController.SignOut();
                }
            });
            return promise;
        }
    }
}
