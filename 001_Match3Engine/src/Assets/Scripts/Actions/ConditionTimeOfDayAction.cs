/*
 * A condition that holds when DateTimeUtils reports that the current time falls in the configured
 * time of day. ReadXml reads that value as a TimeOfDay member name.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionTimeOfDayAction : ScConditionBase
    {
        /// <summary>
        /// time of day to check against
        /// </summary>
		public TimeOfDay timeOfDay;

        public override void Update()
        {
            // The state follows the clock only as often as Update is called; between calls it
            // keeps the last result.
            _state = DateTimeUtils.IsTimeOfDay(timeOfDay);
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
                        case "timeofday":
                            // Enum.Parse matches names case-sensitively. A misspelled value
                            // throws, ReadXml returns false, and timeOfDay keeps its earlier
                            // value.
                            timeOfDay = (TimeOfDay)Enum.Parse(typeof(TimeOfDay), elValue);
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
