/*
 * XML data for one color bottle, with grid position, capacity and goal priority stored as
 * attributes.
 */

namespace Match3Level
{
    public class ColorBottleData
    {
        [System.Xml.Serialization.XmlAttribute("x")]
        public int xPos;

        [System.Xml.Serialization.XmlAttribute("y")]
        public int yPos;

        [System.Xml.Serialization.XmlAttribute("capacity")]
        public int capacity;

        /// <summary>
        /// XmlElement on an array writes each entry as its own colorEnumeration element, with no
        /// wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("colorEnumeration")]
        public int[] colorEnumeration;

        [System.Xml.Serialization.XmlAttribute("gPriority")]
        public int goalPriority;
    }
}
