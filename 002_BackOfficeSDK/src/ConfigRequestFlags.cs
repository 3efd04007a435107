/*
 * What the SDK tells the config server with a fetch: the game's version changed since the last one.
 */
using System;

namespace BackOfficeSDK
{
    [Flags]
    internal enum ConfigRequestFlags
    {
        None = 0,
        VersionUpdated = 1
    }
}
