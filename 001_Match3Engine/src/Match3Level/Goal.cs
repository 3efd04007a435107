/*
 * A level goal: collect count items of id.
 */
using System;
using System.Xml.Serialization;
using M3Creator;

namespace Match3Level
{
    [Serializable]
    public class Goal
    {
        [XmlAttribute("id")] [M3CreatorField] public int id;
        [XmlAttribute("count")] [M3CreatorField] public int count;
    }
}
