/*
 * Marks a level data field that the level editor shows and edits.
 */
using System;

namespace M3Creator
{
    [AttributeUsage(AttributeTargets.Field)]
    public class M3CreatorFieldAttribute : Attribute
    {
    }
}
