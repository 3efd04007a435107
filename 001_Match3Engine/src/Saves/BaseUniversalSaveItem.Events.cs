/*
 * The other events' saves that BaseUniversalSaveItem's serializer knows by class id, beside those
 * that BaseUniversalSaveItem.base.cs names: Halloween (8), Patrick (9), the toy shop (11), Labor Day's
 * battle pass (15), the battle pass (16) and Valentine's Day (12). Each id stands for one class.
 */
[SubClass(typeof(HalloweenEventSaveItem))]
[SubClass(typeof(PatrickEvent.PatrickSaveItem))]
[SubClass(typeof(ToyShopEvent.ToyShopSaveItem))]
[SubClass(typeof(BattlePassSaveItem))]
[SubClass(typeof(SpecialEvents.BattlePass.BattlePassSaveItem))]
[SubClass(typeof(VD2020.VDSaveItem))]
public partial class BaseUniversalSaveItem
{
}
