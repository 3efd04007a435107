/*
 * Makes the platform's sign-in service controllers for an overlay.
 */
using System.Collections.Generic;

namespace BackOfficeSDK
{
    internal interface ISocialLoginFactory
    {
        List<ILoginServiceController> CreateLoginControllers(OverlayController overlay);
    }
}
