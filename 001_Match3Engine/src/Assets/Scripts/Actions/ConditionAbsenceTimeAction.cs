/*
 * A condition that holds when the game controller's absence time, in minutes, lies inside a range
 * read from XML. Update writes the result into the base class's state field, and GetState returns
 * it through the base implementation. ReadXml walks the child elements and fills the two bounds.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionAbsenceTimeAction : ScConditionBase
    {
        /// <summary>
        /// min absence time in minutes
        /// </summary>
		public int minAbsenceTime;

        /// <summary>
        /// max absence time in minutes
        /// </summary>
		public int maxAbsenceTime;

        public override void Update()
        {
            // Both bounds are inclusive: with min 30 and max 120, absences of 30 and 120 minutes
            // give true, while 29 or 121 give false.
            _state = MonoSingleton<GameController>.Instance.AbsenceTimeInMinutes >= minAbsenceTime && MonoSingleton<GameController>.Instance.AbsenceTimeInMinutes <= maxAbsenceTime;
        }

        public override bool GetState()
        {
            return base.GetState();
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

                    // Steps from the element's start tag onto its text node so that Value holds
                    // the element's text.
                    subtree.Read();
                    elValue = subtree.Value;

                    switch (elName)
                    {
                        case "minabsencetime":
                            // Convert.ToInt32 throws on non-numeric text, which sends control to
                            // the catch below.
                            minAbsenceTime = Convert.ToInt32(elValue);
                            continue;
                        case "maxabsencetime":
                            maxAbsenceTime = Convert.ToInt32(elValue);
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
                // A failed parse is logged and reported as false; any bound read before the
                // failure keeps its new value.
                UnityEngine.Debug.LogError((object)e.Message);
            }
            return false;
        }
    }
}
