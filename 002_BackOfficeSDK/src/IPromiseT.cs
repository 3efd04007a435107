/*
 * A promise of a value of type T: callbacks given to Done get the value once it is resolved, at once
 * if it already is.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IPromise<T>
    {
        void Done(Action<T> onResolved);
    }
}
