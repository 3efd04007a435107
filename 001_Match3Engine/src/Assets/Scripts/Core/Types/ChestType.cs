/*
 * Chest tiers with implicit values, so Bronze is zero and the default.
 */
namespace Assets.Scripts.Core.Types
{
    public enum ChestType {
        Bronze,
        Silver,
        Gold
    }
}
