/*
 * One screen state of the overlay's navigation: entered, left, and a promise for when leaving ends.
 */
namespace BackOfficeSDK
{
    internal interface IOverlayState
    {
        void OnEnterState(OverlayController overlay);

        void OnExitState();

        IPromise GetExitPromise();
    }
}
