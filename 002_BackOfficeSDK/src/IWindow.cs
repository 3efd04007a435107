/*
 * An overlay window: opened and closed (with its animations, or at once by ForceClose), with promises
 * for the end of its open animation and for its being hidden.
 */
namespace BackOfficeSDK
{
    internal interface IWindow
    {
        void Open();

        void Close();

        void ForceClose();

        IPromise GetOpenAnimationPromise();

        IPromise GetDisablePromise();
    }
}
