/*
 * Yogurt poured over a chip (Constants.YOGURT_ABILITY): a layer that a match of its chip or a blast
 * takes off. A lock over a chip with yogurt is hit by a match beside it (LockAbility).
 */
using Match3Engine.Core;

namespace Match3Engine
{
    public class Yogurt : Ability
    {
        public override string MechSetName
        {
            get { return Constants.YOGURT_ABILITY; }
        }

        public override bool OnMatch()
        {
            return OnInteract();
        }

        public override bool OnExplode()
        {
            return OnInteract();
        }

        public override bool OnInteract()
        {
            DestroyAbility();
            return true;
        }
    }
}
