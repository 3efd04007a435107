/*
 * What the config server says of the A/B test in its answer: keep the current one, the player was
 * filtered out, or the test is missing.
 */
using System;

namespace BackOfficeSDK
{
    [Flags]
    public enum ConfigResponseFlags
    {
        None = 0,
        Keep = 1,
        Filtered = 2,
        Missed = 4
    }
}
