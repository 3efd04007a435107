/*
 * A value-less promise of the SDK: callbacks given to Done run once it is resolved, at once if it
 * already is.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IPromise
    {
        void Done(Action onResolved);
    }
}
