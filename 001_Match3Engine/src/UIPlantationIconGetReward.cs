/*
 * Icon for a plantation ready to harvest; clicking asks the plantation controller to take the
 * reward for the matching plant element.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlantationIconGetReward : UIPlantationIconBase
{
    [SerializeField]
    private GameObject _fueObject;
    public override void AttachToBuilding(Plantation plant)
    {
        base.AttachToBuilding(plant);
        // ShouldDisplayFUEIcon always returns false, so the object is hidden whenever it is
        // assigned.
        if (_fueObject != null)
        {
            _fueObject.SetActive(ShouldDisplayFUEIcon());
        }
    }

    public override PlantElement.PlantPourStatus GetIconType()
    {
        return PlantElement.PlantPourStatus.GetReward;
    }

    public override void OnIconClick()
    {
        MonoSingleton<GameController>.Instance.Plantation.TakeReward(MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName(_parent.id), _parent);
    }

    public bool ShouldDisplayFUEIcon()
    {
        return false;
    }
}
