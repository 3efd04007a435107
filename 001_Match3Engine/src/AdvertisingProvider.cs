/*
 * Base of the ads providers that ship as assets: an IAdsProvider (name, initialized flag, its
 * advertising units) with the name of the AB group that it serves.
 */
using Advertising;
using UnityEngine;

public abstract class AdvertisingProvider : ScriptableObject, IAdsProvider
{
    public abstract bool Initialized { get; }

    public abstract string Name { get; }

    public abstract string ABgroup { get; }

    public abstract void Initialize();

    public abstract void Unitialize();

    public abstract void OnApplicationPause(bool isPaused);

    public abstract void Add(IAdvertisingUnit unit);

    public abstract void Remove(IAdvertisingUnit unit);

    public abstract TUnit GetUnit<TUnit>() where TUnit : class, IAdvertisingUnit;
}
