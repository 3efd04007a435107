// Stand-in for the Soft Mask package's material replacers (namespace SoftMasking): the interface that a
// replacer implements and the attribute that marks one to apply everywhere. Nothing is drawn here, so no
// soft mask looks the replacers up.
using System;
using UnityEngine;

namespace SoftMasking
{
    public interface IMaterialReplacer
    {
        int order { get; }

        Material Replace(Material material);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalMaterialReplacerAttribute : Attribute
    {
    }
}
