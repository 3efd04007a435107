/// <summary>
/// Passes when a building named by the condition value exists in the locations.
/// </summary>
[System.Serializable]
public class RouletteItemBuildingCondition : RouletteItemCondition
{
    protected override bool CheckCondition()
    {
        var b = GameController.Instance.Locations.GetBuildingByName(_conditionValue);
        return b != null;
    }
}
