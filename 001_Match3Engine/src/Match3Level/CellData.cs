/*
 * One cell of a level's field: whether it has a slot (a hole has none) and the colour of the chip
 * that starts there, or -1 for a chip of a random colour of the level's fruits.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Match3Level
{
    [Serializable]
    public class CellData
    {
        [XmlAttribute("slot")]
        [DefaultValue(true)]
        public bool slot = true;

        [XmlAttribute("chip")]
        [DefaultValue(-1)]
        public int chip = -1;
    }
}
