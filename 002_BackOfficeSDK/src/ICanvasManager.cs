/*
 * Gives the window manager for the screen's current orientation.
 */
namespace BackOfficeSDK
{
    internal interface ICanvasManager
    {
        IWindowManager GetCurrentWindowManager();
    }
}
