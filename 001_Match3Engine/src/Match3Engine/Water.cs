/*
 * Water laid over a slot (Constants.WATER_ABILITY): no piece is sent into it.
 */
using Match3Engine.Core;

namespace Match3Engine
{
    public class Water : Ability
    {
        public override string MechSetName
        {
            get { return Constants.WATER_ABILITY; }
        }
    }
}
