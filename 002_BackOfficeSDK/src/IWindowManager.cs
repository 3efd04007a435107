/*
 * Loads the overlay's canvas and its windows (each once, by view name) for one screen orientation,
 * and says whether the login screen is split for a number of sign-in buttons.
 */
namespace BackOfficeSDK
{
    internal interface IWindowManager
    {
        ICanvasWindow Canvas { get; }

        IPromise<ICanvasWindow> LoadCanvas();

        IPromise<T> LoadWindow<T>(string windowName) where T : class;

        IPromise<IWindow> LoadWindow(string windowName);

        bool ShouldLoginScreenBeSplitted(int authButtonsCount);
    }
}
