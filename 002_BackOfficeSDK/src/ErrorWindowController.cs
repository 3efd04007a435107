/*
 * Shows one error's code and message in an error window and resolves Promise when the user closes
 * it.
 */
namespace BackOfficeSDK
{
    internal class ErrorWindowController
    {
        public IPromise Promise => _promise;
        
        private readonly IErrorWindow _errorWindow;
        private readonly Promise _promise = new Promise();
        
        public ErrorWindowController(IErrorWindow errorWindow, ErrorData errorData)
        {
            _errorWindow = errorWindow;
            _errorWindow.Open();
            _errorWindow.UpdateText(errorData.code, errorData.msg);
            _errorWindow.CloseButtonClickEvent += OnCloseButtonClick;
        }

        private void OnCloseButtonClick()
        {
            // Unsubscribing first stops a second click from resolving again. The window is closed
            // before anyone waiting on Promise continues.
            _errorWindow.CloseButtonClickEvent -= OnCloseButtonClick;
            _errorWindow.Close();
            _promise.Resolve();
        }
    }
}
