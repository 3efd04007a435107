/*
 * Passes only when the named building exists and is in the configured state. If a skin is set, the
 * building's current skin must also equal it; an empty skin accepts any skin.
 */
using UnityEngine;

[System.Serializable]
public class RouletteItemBuildingProgressCondition : RouletteItemCondition
{
    [SerializeField] private Building.State _state;
    [SerializeField] private string _skin;

    protected override bool CheckCondition()
    {
        var b = GameController.Instance.Locations.GetBuildingByName(_conditionValue);
        if (b == null)
        {
            return false;
        }

        if (b.CurrentState != _state)
        {
            return false;
        }
        
        if (!string.IsNullOrEmpty(_skin) && b.CurrentSkin != _skin)
        {
            return false;
        }
        
        return true;
    }
}
