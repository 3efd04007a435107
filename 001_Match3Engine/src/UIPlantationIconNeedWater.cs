/*
 * Icon for a plantation that needs water; clicking looks up the plant element by plantation id and
 * asks the plantation controller to water it.
 */
using UnityEngine.UI;

public class UIPlantationIconNeedWater : UIPlantationIconBase
{
    public override PlantElement.PlantPourStatus GetIconType()
    {
        return PlantElement.PlantPourStatus.NeedWater;
    }

    public override void OnIconClick()
    {
        MonoSingleton<GameController>.Instance.Plantation.PourPlantation(MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName(_parent.id), _parent);
    }
}
