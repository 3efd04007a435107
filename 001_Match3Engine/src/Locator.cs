/*
 * Keeps one instance per registered type for ManagerLocator. Register replaces an earlier instance
 * of the type unless that one was registered as single; Resolve fails for a type that nothing
 * registered.
 */
using System;
using System.Collections.Generic;

public class Locator
{
    readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
    readonly HashSet<Type> _single = new HashSet<Type>();

    public void Register<T>(T instance, bool single)
    {
        if (_single.Contains(typeof(T)))
        {
            throw new Exception(typeof(T).Name + " is registered as single");
        }

        _instances[typeof(T)] = instance;
        if (single)
        {
            _single.Add(typeof(T));
        }
    }

    public T Resolve<T>()
    {
        object instance;
        if (!_instances.TryGetValue(typeof(T), out instance))
        {
            throw new Exception(typeof(T).Name + " is not registered");
        }
        return (T)instance;
    }
}
