/// <summary>
/// Unlock condition met when the named building exists and its current skin equals the skin id read
/// from the buildingId and skinId attributes.
/// </summary>
public class UnlockBuildingProgressCondition : UnlockConditionBase
{
    private string _buildingId;
    private string _skinId;

    public override bool IsFullfilled()
    {
        Building building = GameController.Instance.Locations.GetBuildingByName(_buildingId);
        if(building == null)
        {
            return false;
        }

        // A missing skinId attribute reads as null, so it matches only a null CurrentSkin.
        return building.CurrentSkin == _skinId;
    }

    public override bool ReadXml(System.Xml.XmlReader subtree)
    {
        try
        {
            _buildingId = subtree.GetAttribute("buildingId");
            _skinId = subtree.GetAttribute("skinId");
            return true;
        }
        catch (System.Exception exc)
        {
            UnityEngine.Debug.LogError(exc.Message);
        }

        return false;
    }
}
