/*
 * XML schema for level groups read with XmlSerializer: a root element holds LevelGroups, each
 * LevelGroup has type and key attributes and ABGroups, each ABGroup identified by its name
 * attribute lists Levels, and each Level with a key attribute lists Variants carrying a filename
 * attribute.
 */
using UnityEngine;

namespace Match3Level
{
    [System.Serializable]
    public class LevelSchemeGroup
    {
        [System.Xml.Serialization.XmlAttribute("type")]
        public Match3Engine.Match3Type type;
        
        [System.Xml.Serialization.XmlAttribute("key")]
        public string key;

        /// <summary>
        /// XmlArray names the wrapper element and XmlArrayItem each child, so the XML reads
        /// ABGroups containing ABGroup elements; the other arrays follow the same pattern.
        /// </summary>
        [System.Xml.Serialization.XmlArray("ABGroups")]
        [System.Xml.Serialization.XmlArrayItem("ABGroup")]
        public ABGroup[] abGroups;
    }

    [System.Serializable, System.Xml.Serialization.XmlRoot("root")]
    public class LevelsScheme
    {
        [System.Xml.Serialization.XmlArray("LevelGroups")]
        [System.Xml.Serialization.XmlArrayItem("LevelGroup")]
        public LevelSchemeGroup[] groups;
    }

    [System.Serializable]
    public class ABGroup
    {
        [System.Xml.Serialization.XmlAttribute("name")]
        public string groupId;

        [System.Xml.Serialization.XmlArray("Levels")]
        [System.Xml.Serialization.XmlArrayItem("Level")]
        public ABLevel[] levels;
    }

    [System.Serializable]
    public class ABLevel
    {
        [System.Xml.Serialization.XmlAttribute("key")]
        public string key;

        [System.Xml.Serialization.XmlArray("Variants")]
        [System.Xml.Serialization.XmlArrayItem("Variant")]
        public ABLevelVariant[] variants;

        
    }

    [System.Serializable]
    public class ABLevelVariant
    {
        [System.Xml.Serialization.XmlAttribute("filename")]
        public string filename;
    }


}
