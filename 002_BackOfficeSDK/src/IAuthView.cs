/*
 * The row of sign-in service buttons (Facebook, Google, ...) on a login window.
 */
using System;
using System.Collections.Generic;

namespace BackOfficeSDK
{
    internal interface IAuthView
    {
        event Action<string> ConnectViaServiceButtonClickEvent;

        void UpdateVisibility(bool value);

        void UpdateServiceButtonVisibility(List<string> supportedServicesTypes);

        void StartServiceAuthLoading(string serviceType);

        void FinishServiceAuthLoading(string serviceType);
    }
}
