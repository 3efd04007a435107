/*
 * Loads the basic game parts and signals completion through a callback; Unload runs asynchronously
 * unless false is passed.
 */
using System;

public interface IGameLoader
{
    /// <summary>
    /// Load only basic necessary game parts
    /// </summary>
    void Load(Action callback);

    /// <summary>
    /// Unload loaded things. Please use async = true by default
    /// </summary>
    void Unload(bool async = true);
}
