/*
 * The butterflies of a level: how many to collect.
 */
using System;
using System.Xml.Serialization;
using M3Creator;

namespace Match3Level
{
    [Serializable]
    public class ButterflySettings
    {
        [XmlAttribute("goal")] [M3CreatorField] public int count;
    }
}
