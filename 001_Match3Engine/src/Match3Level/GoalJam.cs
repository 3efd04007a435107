/*
 * The jam goal of a level: spread jam over count slots.
 */
using System;
using System.Xml.Serialization;
using M3Creator;

namespace Match3Level
{
    [Serializable]
    public class GoalJam
    {
        [XmlAttribute("count")] [M3CreatorField] public int count;
    }
}
