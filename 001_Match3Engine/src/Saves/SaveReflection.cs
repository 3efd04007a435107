/*
 * Reads a named member of an object of a class that the saves take without knowing it (a store
 * product, an offer): the first of the given names that the object has as a public field, property
 * or method without parameters, as T; else the fallback. A string given for a product stands for
 * its key.
 */
using System;
using System.Globalization;
using System.Reflection;

internal static class SaveReflection
{
    public static T Read<T>(object source, T fallback, params string[] names)
    {
        if (source == null)
            return fallback;
        var type = source.GetType();
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
        foreach (var name in names)
        {
            object value = null;
            bool found = false;
            var property = type.GetProperty(name, flags);
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                value = property.GetValue(source, null);
                found = true;
            }
            else
            {
                var field = type.GetField(name, flags);
                if (field != null)
                {
                    value = field.GetValue(source);
                    found = true;
                }
                else
                {
                    var method = type.GetMethod(name, flags, null, Type.EmptyTypes, null);
                    if (method != null && method.ReturnType != typeof(void))
                    {
                        value = method.Invoke(source, null);
                        found = true;
                    }
                }
            }
            if (!found)
                continue;
            if (value is T)
                return (T)value;
            if (value is IConvertible)
            {
                try
                {
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
        }
        return fallback;
    }
}
