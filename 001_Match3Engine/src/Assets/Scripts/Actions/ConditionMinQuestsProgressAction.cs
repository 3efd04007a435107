/*
 * A condition that holds once the quest system's current chapter has reached a minimum location
 * and day. A later location passes outright, and the same location passes when its current day id
 * is at least DayNo. ReadXml reads both minimums from XML.
 */
using System;
using System.Xml;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionMinQuestsProgressAction : ScConditionBase
    {
        /// <summary>
        /// min location index
        /// </summary>
		public int LocationIndex;

        /// <summary>
        /// min day number within the location
        /// </summary>
		public int DayNo;

        public override void Update()
        {
            // Assumes the quest system has a current chapter; a null result would throw on the
            // next line.
            Chapter chapterInProgress = MonoSingleton<QuestSystem>.Instance.GetCurrentChapter();
            // A higher location index passes regardless of day: with minimum location 1 and day 5,
            // location 2 on day 1 gives true.
            if (chapterInProgress.LocationIndex > LocationIndex)
            {
                _state = true;
                return;
            }
            // At the same location the day decides. With minimum location 1 and day 5, location 1
            // on day 4 fails and on day 5 passes; any lower location fails.
            if (chapterInProgress.LocationIndex == LocationIndex && chapterInProgress.GetCurrentDay().Id >= DayNo)
            {
                _state = true;
                return;
            }
            _state = false;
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
                        // The XML element names are minlocation and minday, which differ from the
                        // field names.
                        case "minlocation":
                            LocationIndex = Convert.ToInt32(elValue);
                            continue;
                        case "minday":
                            DayNo = Convert.ToInt32(elValue);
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
