/*
 * How the player left the no-connection window.
 */
namespace BackOfficeSDK
{
    internal enum WindowCallbackType
    {
        Retry,
        Close
    }
}
