/*
 * The other events' saves that BaseUniversalSaveItem's serializer knows by class id, beside those
 * that BaseUniversalSaveItem.base.cs names: Halloween (8), Patrick (9), the toy shop (11) and the
 * battle pass (15). An id may stand for one class only: VD2020.VDSaveItem (also 8) and
 * SpecialEvents.BattlePass.BattlePassSaveItem (also 15) are not known, and a save of theirs reads back
 * as none (their events then start a new one).
 */
[SubClass(typeof(HalloweenEventSaveItem))]
[SubClass(typeof(PatrickEvent.PatrickSaveItem))]
[SubClass(typeof(ToyShopEvent.ToyShopSaveItem))]
[SubClass(typeof(BattlePassSaveItem))]
public partial class BaseUniversalSaveItem
{
}
