/*
 * ClassActivatorSerializer that names a class by its [ClassPseudonym] (a short name that stays the
 * same when the class is renamed) where it has one, else by its full name. Pseudonyms are looked up
 * among the classes of the game and of the declared type's assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class ClassActivatorPseudonymSerializer : ClassActivatorSerializer
{
    private static readonly Dictionary<Assembly, Dictionary<string, Type>> _byAssembly = new Dictionary<Assembly, Dictionary<string, Type>>();

    public ClassActivatorPseudonymSerializer(Type type)
        : base(type)
    {
    }

    protected override string GetClassName(Type type)
    {
        var pseudonyms = (ClassPseudonymAttribute[])type.GetCustomAttributes(typeof(ClassPseudonymAttribute), false);
        return pseudonyms.Length > 0 ? pseudonyms[0].name : base.GetClassName(type);
    }

    protected override Type FindClass(string name)
    {
        Type type;
        if (Pseudonyms(SerializedType.Assembly).TryGetValue(name, out type) ||
            Pseudonyms(typeof(ClassActivatorPseudonymSerializer).Assembly).TryGetValue(name, out type))
            return type;
        return base.FindClass(name);
    }

    // The classes of an assembly that have a pseudonym, by pseudonym.
    private static Dictionary<string, Type> Pseudonyms(Assembly assembly)
    {
        Dictionary<string, Type> byPseudonym;
        if (!_byAssembly.TryGetValue(assembly, out byPseudonym))
        {
            var found = new Dictionary<string, Type>();
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = Array.FindAll(e.Types, x => x != null);
            }
            foreach (var type in types)
            {
                foreach (ClassPseudonymAttribute pseudonym in type.GetCustomAttributes(typeof(ClassPseudonymAttribute), false))
                {
                    if (!found.ContainsKey(pseudonym.name))
                        found.Add(pseudonym.name, type);
                }
            }
            byPseudonym = found;
            _byAssembly[assembly] = byPseudonym;
        }
        return byPseudonym;
    }
}
