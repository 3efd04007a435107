/*
 * One cell of a level's field: whether it has a slot (a hole has none) and the colour of the chip
 * that starts there, or -1 for a chip of a random colour of the level's fruits; or the board's
 * element that starts there in place of a fruit (its class's name: Roach, Dish, ...), and the
 * ability over the cell's chip (LockAbility, Ice, Yogurt, ..., or a ChipAbility: Butterfly) with the
 * hits it takes (power; a moss's level).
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

        [XmlAttribute("element")]
        public string element;

        [XmlAttribute("ability")]
        public string ability;

        [XmlAttribute("power")]
        [DefaultValue(1)]
        public int power = 1;
    }
}
