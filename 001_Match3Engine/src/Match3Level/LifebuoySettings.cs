/*
 * The lifebuoys of a level: how many to collect.
 */
using System;
using System.Xml.Serialization;
using M3Creator;

namespace Match3Level
{
    [Serializable]
    public class LifebuoySettings
    {
        [XmlAttribute("goal")] [M3CreatorField] public int count;
    }
}
