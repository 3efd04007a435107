// Stand-in for Spine's SpineAnimation attribute: marks a string field as the name of an animation of the
// skeleton (the inspector's drop-down); it changes nothing at run time.
using System;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }
}
