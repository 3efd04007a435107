/*
 * A condition that holds when a building with the configured name exists in the game controller's
 * locations and reports itself customizable. ReadXml takes the name from a buildingname child
 * element.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionBuildingCompliteAction : ScConditionBase
    {
        /// <summary>
        /// Building name
        /// </summary>
        public string BuildingName;

        public override void Update()
        {
            var building = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(BuildingName);
            // A missing building gives false rather than an exception, so an unknown name simply
            // leaves the condition unmet.
            _state = building != null && building.IsCustomizable();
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
                        case "buildingname":
                            // The name is stored as read; whether such a building exists is only
                            // checked in Update.
                            BuildingName = elValue;
                            continue;
                        default:
                            // Unknown elements are logged and skipped, so the rest of the subtree
                            // is still read.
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
