/*
 * Base types for scriptable scene data: an empty ScriptableObject root, an action base tied to a
 * named building, and a condition base whose defaults report a stored flag and read nothing from
 * XML.
 */
using UnityEngine;
using System.Xml;

public class ScBase : ScriptableObject
{
   
}

public class ScBuildingBase : ScActionBase
{
    public string BuildingName;

    protected Building Building
    {
        get
        {
            // Resolved by name on every access, and null while the locations controller is absent.
            return (GameController.Instance.Locations == null) ? null : GameController.Instance.Locations.GetBuildingByName(BuildingName);
        }
    }


    protected void OpenSpeedUpWindow()
    {
    }

}



public class ScConditionBase : ScBase
{
    public enum ConditionType
    {
        None,
        TimeOfDay,
        AbsenceTime,
        WinningStreak,
        LosingStreak
    }

    protected ConditionType Type = ConditionType.None;

    protected bool _state;

    public virtual void Update()
    {
    }

    public virtual bool GetState()
    {
        return _state;
    }

    public virtual bool ReadXml(XmlReader subtree)
    {
        // The default parses nothing and returns false.
        return false;
    }

    public virtual ScConditionBase GetActionCondition()
    {
        return this;
    }
}
