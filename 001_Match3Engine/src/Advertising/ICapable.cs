/*
 * Contract for a cap check, a Handle step and the time left as an int.
 */
using System;

namespace Advertising
{
    public interface ICapable
    {
        Boolean Capped();
        void Handle();
        int GetTimeLeft();
    }
}
