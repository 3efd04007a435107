/*
 * The nuts of a level: how many to bring down, and how many may stand on the field at once.
 */
using System;
using System.Xml.Serialization;
using M3Creator;

namespace Match3Level
{
    [Serializable]
    public class NutsSettings
    {
        [XmlAttribute("goal")] [M3CreatorField] public int count;
        [XmlAttribute("max_on_field")] [M3CreatorField] public int maxOnField;
    }
}
