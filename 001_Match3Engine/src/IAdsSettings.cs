/*
 * Loads ad units asynchronously and reports the result through a callback.
 */
using System;

public interface IAdsSettings
{
    void LoadAdUnits(Action<LoadAdUnitsResult> callback);
}
