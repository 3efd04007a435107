/*
 * A condition comparing a configured level number with the current level of the default match-3
 * mode, using the chosen comparison type. Update re-reads the current level each time it runs, and
 * ReadXml fills the number and the comparison type from XML.
 */
using System;
using System.Xml;
using Match3Engine;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionMatch3LevelAction : ScConditionBase
    {
        /// <summary>
        /// Match3 level to compare with the current one
        /// </summary>
        public int LevelCount;

        public CompareType CompareType;

        public override void Update()
        {
            // LevelCount is on the left of each comparison. Greater holds when LevelCount is at
            // least the current level, and Less holds when it is below. For example, LevelCount 10
            // with current level 12 gives Less true and Greater false. Any other compare type
            // leaves the previous state unchanged.
            if(CompareType == CompareType.Equal)
                _state = LevelCount == GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
	        else if(CompareType == CompareType.Greater)
                _state = LevelCount >= GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
	        else if(CompareType == CompareType.Less)
                _state = LevelCount < GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
        }

        public override bool ReadXml(XmlReader subtree)
        {
            base.ReadXml(subtree);
            string elName = string.Empty;
            string elValue = string.Empty;

            try
            {
                subtree.MoveToContent();

                while (subtree.Read())
                {
                    if (subtree.NodeType != XmlNodeType.Element)
                        continue;

                    elName = subtree.Name;

                    subtree.Read();
                    elValue = subtree.Value;

                    switch (elName)
                    {
                        case "match3level":
                            // int.Parse throws on empty or non-numeric text, and the catch then
                            // makes ReadXml return false.
                            LevelCount = int.Parse(elValue);
                            continue;
                        case "comparetype":
                            // Enum.Parse is case-sensitive here, so the text must match a
                            // CompareType member name exactly (such as Equal) or give its number.
                            CompareType = (CompareType)Enum.Parse(typeof(CompareType), elValue);
                            continue;
                        default:
                            Debug.LogFormat("Unknown parameter: {0} : {1}", elName, elValue);
                            continue;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError((object)e.Message);
            }
            return false;
        }
    }
}
