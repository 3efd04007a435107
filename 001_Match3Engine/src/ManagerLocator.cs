/*
 * Static facade over one shared Locator that registers and resolves managers, rejecting any type
 * argument that is not an interface.
 */
using System;

public class ManagerLocator
{
    static Locator _locator = new Locator();

    public static void RegisterManager<T>(T manager, bool single = false) where T : IManager
    {
        // Checks the type argument and not the runtime type of manager, so a concrete object must
        // be registered under its interface type.
        if (!typeof(T).IsInterface)
        {
            throw new Exception("Generic parameter should be an interface");
        }

        _locator.Register(manager, single);
    }

    public static T Get<T>() where T : IManager
    {
        if (!typeof(T).IsInterface)
        {
            throw new Exception("Generic parameter should be an interface");
        }
        return _locator.Resolve<T>();
    }
}
